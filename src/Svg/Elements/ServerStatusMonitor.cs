/*
 * Builds the header strip with a server toggle, a status label, a logo label and a notification
 * badge, and drives server start, stop and the post-start login from the toggle. Turning the
 * toggle on (StatusHandle) sets ServerManager's Running flag, adds a keyed "starting" entry to
 * StatusPanel, starts ServerHost and arms a timer. On each tick, while the toggle is still on,
 * TimerTick loads settings in the background and passes the result to Login. Login either runs the
 * online setup or re-arms the timer, so attempts repeat every RETRY_COOLDOWN until settings load.
 * A ServerManager state listener stops the host and switches the toggle off on the panel's UI
 * thread once no servers are running.
 */
using Alerts;
using App.Services;
using Charting;
using Support;
using System;
using System.Windows.Forms;
using CandidateRepository = App.Services.CandidateRepository;
using ControlFactory = Charting.ControlFactory;

namespace Svg.Elements
{
    internal class ServerStatusMonitor
    {
        private const string NEW_SERVER = "server_starting";
        /// <summary>
        /// Created on the first GetInstance call and returned by every later call.
        /// </summary>
        private static ServerStatusMonitor ModelInstance;
        private FlowContainer antennaGroup;
        private ToggleSwitch nameDynamicItem;
        private ImageTextHoverButton nameItem;
        private ImageTextHoverButton serverIconItem;
        private FlowItem notificationItem;
        /// <summary>
        /// A Windows Forms timer, so TimerTick runs on the UI thread; each tick disables it, and it
        /// restarts only through StatusHandle or a failed Login.
        /// </summary>
        private Timer timer;
        private const int RETRY_FREQUENCY = 5000;
        /// <summary>
        /// Worked timing: a toggle-on at 0 s gives a first attempt at 5 s, then attempts at 15 s,
        /// 25 s and so on while Login keeps receiving false.
        /// </summary>
        private const int RETRY_COOLDOWN = 10000;

        /// <summary>
        /// Raised after each toggle click with the toggle's checked state; TransitionToOffline does
        /// not raise it.
        /// </summary>
        public event Action<bool> StateChanged;

        public FlowContainer GetPanel()
        {
            return this.antennaGroup;
        }

        public ToggleSwitch ServerToggle()
        {
            return this.nameDynamicItem;
        }

        public ImageTextHoverButton StatusLabel
        {
            get
            {
                return this.nameItem;
            }
        }

        public ImageTextHoverButton LogoLabel()
        {
            return this.serverIconItem;
        }

        public FlowItem NotificationItem()
        {
            return this.notificationItem;
        }

        public ServerStatusMonitor()
        {
            this.timer = new Timer();
            // This interval is overwritten by StatusHandle before the timer is first enabled, so
            // no tick ever uses it.
            this.timer.Interval = 3000;
            this.timer.Tick += TimerTick;

            System.Drawing.Color color = ThemeColors.SecondaryBackground;
            this.antennaGroup = new FlowContainer(color, 36, 8);

            TestCentre.ServerSettings settings = new TestCentre.ServerSettings(false);

            /* Initialise items */
            this.nameDynamicItem = ControlFactory.CreateCompactItem(StringTable.ServerToggleText(), Lib.ItemAlignment.Right, StringTable.ServerToggleText(), 26);
            this.antennaGroup.AddItem(this.nameDynamicItem);

            this.nameItem = ControlFactory.CreateAlternateItem(StringTable.GetString11(), null, Lib.ItemAlignment.Center, StringTable.GetString11(), 26);
            this.antennaGroup.AddItem(this.nameItem);

            this.serverIconItem = ControlFactory.CreateAlternateItem(StringTable.GetString11(), CustomGraphics.ImageFromFile(settings.GetLogoFullPath()), Lib.ItemAlignment.Left, StringTable.GetString11(), 26);
            this.antennaGroup.AddItem(this.serverIconItem);

            this.notificationItem = ControlFactory.CreateAlignedItem(StringTable.GetString11(), TestCentre.Properties.Resources.notification, Lib.ItemAlignment.Right, StringTable.NotificationsToolTip(), 26);
            // The badge starts drawn with a count of 0 until SetNotificationCount supplies a real
            // count.
            this.notificationItem.Image = CustomGraphics.CreateNotifyIcon(TestCentre.Properties.Resources.notification, 0, 80, System.Drawing.Color.White);
            this.notificationItem.LayoutEnabled = false;
            this.antennaGroup.AddItem(this.notificationItem);

            this.nameDynamicItem.Clicked += this.StatusHandle;

            ServerManager state = ServerManager.GetInstance();
            // The listener returns early while any server is running; otherwise it stops the host
            // and resets the UI.
            state.AddStateListener(() =>
            {
                if (state.AreServersRunning())
                {
                    return;
                }

                ServerHost.GetInstance().Stop();
                // Invoke throws on a disposed control, so the UI reset is skipped once the panel
                // is gone, although the host is still stopped.
                if (this.antennaGroup != null && this.antennaGroup.GetOuterPanel() != null && !this.antennaGroup.GetOuterPanel().IsDisposed)
                {
                    // Invoke runs TransitionToOffline on the panel's UI thread and blocks the
                    // listener's thread until it finishes.
                    this.antennaGroup.GetOuterPanel().Invoke(new MethodInvoker(this.TransitionToOffline));
                }
            });
        }

        /* SERVER CALLBACKS */
        /*** TIMER ***/
        private void TimerTick(object sender, System.EventArgs e)
        {
            this.timer.Enabled = false;

            // If the user switched the toggle off before the tick, retrying stops here with the
            // timer left disabled.
            if (!this.nameDynamicItem.Checked)
            {
                return;
            }

            // Every attempt after the first waits the longer cooldown.
            this.timer.Interval = RETRY_COOLDOWN;

            Action<bool> login = new Action<bool>(this.Login);
            // Settings load off the UI thread, and the bool result reaches Login.
            BackgroundRunner.RunInBackground<bool>(() => SettingsCache.LoadSettings(), login);
        }
        /* END SEVER CALLBACKS */

        public void SubscribeNotificationCount()
        {
            // The badge only updates after this registration; each reported count redraws the icon
            // through SetNotificationCount.
            ProgressHub.AddNotificationCountListener(new Action<int>(this.SetNotificationCount));
        }

        public static ServerStatusMonitor GetInstance()
        {
            if (ModelInstance == null)
            {
                ModelInstance = new ServerStatusMonitor();
            }

            return ModelInstance;
        }

        /* LOGIN EVENTS */
        private void StatusHandle(object sender, EventArgs e)
        {
            // Reads the toggle's Checked state, so ServerManager's Running flag follows it.
            ServerManager.GetInstance().Running = this.nameDynamicItem.Checked;
            this.timer.Interval = RETRY_FREQUENCY;
            // Also armed when switching off, but the tick then returns at once because the toggle
            // is unchecked.
            this.timer.Enabled = true;
            if (this.nameDynamicItem.Checked)
            {
                // The fixed key lets Login and TransitionToOffline remove this entry, and
                // StatusPanel.AddItem ignores a repeated key, so repeated toggles show one entry.
                StatusPanel.GetInstance().AddItem(StringTable.ServerStartingText(), TestCentre.Properties.Resources.server_connecting, Lib.ItemAlignment.Center, StringTable.ServerStartingKey());
                ServerHost.GetInstance().Start();
            }
            else
            {
                ServerHost.GetInstance().Stop();
            }
            
            /* Any callbacks */
            this.StateChanged?.Invoke(this.nameDynamicItem.Checked);
        }

        private void TransitionToOffline()
        {
            // Setting Checked here resets the toggle without raising StateChanged.
            this.nameDynamicItem.Checked = false;
            this.nameDynamicItem.Draw();

            if (this.timer != null)
            {
                this.timer.Enabled = false;

                // The "starting" entry is removed only when the timer exists, together with
                // stopping retries.
                StatusPanel.GetInstance().RemoveItem(StringTable.ServerStartingKey());
            }
        }

        /// <summary>
        /// online is the bool from SettingsCache.LoadSettings in TimerTick; true runs the setup
        /// once, and false schedules another attempt.
        /// </summary>
        private void Login(bool online)
        {
            if (online)
            {
                TestCentre.ServerSettings settings = new TestCentre.ServerSettings(true);

                StatusPanel.GetInstance().RemoveItem(StringTable.ServerStartingKey());

                CandidateRepository.LoadAllAsync(null);
                SmsManager.RefreshCache(null);
                DashboardStats.RefreshAsync(null);

                /* Show business name */
                this.serverIconItem.Text = settings.BusinessName;
                this.serverIconItem.Draw();

                using (TestCentreContext context = new TestCentreContext())
                {
                    // Errors from table creation are swallowed, so the first-launch time and the
                    // update check still run.
                    try
                    {
                        context.CreateMissingTables();
                    }
                    catch (Exception)
                    {
                    }
                }

                SettingsCache.SetFirstLaunchTimeIfMissing();

                UpdateChecker updateChecker = new UpdateChecker(this.antennaGroup.GetOuterPanel().FindForm());
                updateChecker.CheckForUpdates(true);
            }
            else
            {
                // The interval is already RETRY_COOLDOWN, set in TimerTick, so the next attempt
                // comes 10 s later.
                this.timer.Enabled = true;
            }
        }
        /* END LOGIN EVENTS */

        
        /* FUNCTIONS */
        /*** NOTIFICATIONS ***/
        private void SetNotificationCount(int count)
        {
            /* Create new Icon */
            System.Drawing.Image image = CustomGraphics.CreateNotifyIcon(TestCentre.Properties.Resources.notification, count, 80, System.Drawing.Color.White);
            // The count is drawn into a new badge image, replacing the previous image before
            // redrawing.
            this.notificationItem.Image = image;
            this.notificationItem.Draw();
        }
    }
}

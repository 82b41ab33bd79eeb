using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alerts;
using Support;
using Svg.Elements;
using TestCentre;
using ControlFactory = Charting.ControlFactory;

namespace App.Services
{
    /// <summary>
    /// The Devices page's commands. A command becomes one command_tab row per device, named after
    /// the client's remote command (CommandRemoteObject), for the device to take on a later call
    /// until it expires. The form owns the dialogs.
    /// </summary>
    internal class DeviceManager
    {
        private Form owner;

        public DeviceManager(Form form)
        {
            owner = form;
        }

        public void LogoutDevices(List<DeviceTable> devices) => Confirm(StringTable.LogoutText(), nameof(CommandRemoteObject.LogoutTest), devices);

        public void SubmitTests(List<DeviceTable> devices) => Confirm(StringTable.SubmitText(), nameof(CommandRemoteObject.SubmitTest), devices);

        public void RestartApplications(List<DeviceTable> devices) => Confirm(StringTable.RestartAppsText(), nameof(CommandRemoteObject.RestartApplication), devices);

        public void CloseApplications(List<DeviceTable> devices) => Confirm(StringTable.CloseAppsText(), nameof(CommandRemoteObject.CloseApplication), devices);

        public void RestartDevices(List<DeviceTable> devices) => Confirm(StringTable.RestartDevicesText(), nameof(CommandRemoteObject.RestartDevice), devices);

        public void ShutdownDevices(List<DeviceTable> devices) => Confirm(StringTable.ShutdownText(), nameof(CommandRemoteObject.ShutdownDevice), devices);

        /// <summary>
        /// Shows the latest webcam snapshot that each device sent with its ongoing test
        /// (ImageStore, by the device's last regno and test code); devices without one are left out.
        /// </summary>
        public void OpenMessageWindow(List<DeviceTable> devices)
        {
            FlowLayoutPanel snapshots = new FlowLayoutPanel() {
                FlowDirection = FlowDirection.LeftToRight, AutoScroll = true, Width = 600, Height = 400
            };
            foreach (DeviceTable device in devices)
            {
                if (!device.HasLastRegno())
                    continue;
                string latest = ImageStore.ListFiles(device.LastRegno, device.LastTestCode).OrderBy(File.GetLastWriteTime).LastOrDefault();
                if (latest == null)
                    continue;
                Panel tile = new Panel() { Width = 180, Height = 160 };
                tile.Controls.Add(new PictureBox() { Image = CustomGraphics.ImageFromFile(latest), SizeMode = PictureBoxSizeMode.Zoom, Width = 180, Height = 135 });
                tile.Controls.Add(ControlFactory.CreateCaptionLabel(device.Name, 135, 0, 180, 25, AppFonts.BaseFont));
                snapshots.Controls.Add(tile);
            }
            ModalForm window = ControlFactory.CreateModal(NiceViews.ModalSize.LARGE, NiceViews.ModalSize.LARGE);
            window.AddControl(snapshots, 1f, false, StringTable.GetString11());
            window.AddCancelButton(StringTable.GetString217());
            window.Title = StringTable.MessageWindowText();
            window.ShowDialog(owner);
        }

        /// <summary>
        /// An empty list only says so; otherwise the command is queued after the user confirms it,
        /// and a notification tells the outcome.
        /// </summary>
        void Confirm(string title, string task, List<DeviceTable> devices)
        {
            if (devices.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoResultsTitle(), title, StringTable.GetString11(), null, owner);
                return;
            }
            ControlFactory.ShowMessageDialog(title, title, title, modal => BackgroundRunner.Run(
                () => QueueCommand(task, devices),
                result => Notifier.ShowNotification(title, result.GetMessage(), null)), owner);
        }

        /// <summary>
        /// A command lives two refresh intervals, the time after which a silent device no longer
        /// counts as connected.
        /// </summary>
        public static OperationResult QueueCommand(string task, List<DeviceTable> devices)
        {
            try
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    int now = (int)TimeConverter.PhpNowTimestamp();
                    int expiry = now + ServerSettings.GetInstance().RefreshInterval * 2;
                    foreach (DeviceTable device in devices)
                    {
                        db.CommandTable.Add(new CommandTable() {
                            DeviceId = device.Id, TaskName = task, TaskData = StringTable.GetString11(), ExpiryDate = expiry,
                            ResponseData = StringTable.GetString11(), Status = StringTable.GetString11(), UpdateDate = now, EntryDate = now
                        });
                    }
                    db.SaveChanges();
                }
                return new OperationResult(true, StringTable.GetString53(), devices.Count);
            }
            catch (Exception e)
            {
                return new OperationResult(false, e.Message);
            }
        }
    }
}

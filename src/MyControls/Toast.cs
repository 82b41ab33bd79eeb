/*
 * Shows one transient message centred over a given control and removes it after a delay. All calls
 * share one static panel and timer, so a new message replaces any still showing and restarts the
 * countdown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyControls
{
    public class Toast
    {
        public const int LENGTH_LONG = 10000;

        public const int LENGTH_MEDIUM = 6000;

        public const int LENGTH_SHORT = 3000;

        private static Timer closeTimer = new Timer();

        /// <summary>
        /// Records whether CloseTimer is already subscribed to Tick, so ShowText adds the handler
        /// only on its first call.
        /// </summary>
        private static bool isTimerCreated = false;

        private const int verticalSpace = 30;

        private static Panel panel;

        private static Color backColor = ColorTranslator.FromHtml(Support.StringTable.GetString223());

        private static void CloseTimer(object sender, EventArgs e)
        {
            panel.Dispose();
            closeTimer.Enabled = false;
        }

        public static void ShowText(Control context, string text,
            int waitTime = LENGTH_MEDIUM)
        {
            if (panel != null)
                panel.Dispose();
            closeTimer.Enabled = false;
            panel = new Panel
            {
                BackColor = backColor,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
            };
            Label label = new Label
            {
                Text = text,
                Left = 5,
                Top = 5,
                Padding = new Padding(10),
                AutoSize = true,
                ForeColor = Color.White,
                Font = new Font(Support.StringTable.GetString216(), 11F,
                    FontStyle.Regular),
            };
            panel.Controls.Add(label);
            context.Controls.Add(panel);
            // Centres the panel using its auto-sized dimensions after it is added to context; e.g.
            // a 400-wide context and 120-wide panel give Left 140.
            panel.Left = (context.Width - panel.Width) / 2;
            panel.Top = (context.Height - panel.Height) / 2;
            panel.BringToFront();
            if (!isTimerCreated)
            {
                closeTimer.Tick += CloseTimer;
            }
            isTimerCreated = true;
            // Interval is in milliseconds, so the default LENGTH_MEDIUM keeps the toast for six
            // seconds.
            closeTimer.Interval = waitTime;
            closeTimer.Enabled = true;
        }
    }
}

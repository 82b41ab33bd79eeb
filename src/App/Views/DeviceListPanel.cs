using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Alerts;
using App.Services;
using Support;
using TestCentre;
using ControlFactory = Charting.ControlFactory;

namespace App.Views
{
    /// <summary>
    /// Page source of the Devices page: one card per listed device with its name, code, seat,
    /// address and state. The page's commands act on every listed device.
    /// </summary>
    internal class DeviceListPanel : PageSource
    {
        private const int CardWidth = 300;
        private const int CardHeight = 110;
        private const int Spacing = 8;
        private List<DeviceTable> devices = new List<DeviceTable>();

        public override int ItemCount() => devices.Count;

        public override Control GetItem(int index)
        {
            DeviceTable device = devices[index];
            Panel card = new Panel() {
                Width = CardWidth, Height = CardHeight, BackColor = ThemeColors.PanelBackground
            };

            Label name = ControlFactory.CreateCaptionLabel(device.Name, Spacing, Spacing, 0, 0, AppFonts.BaseBoldFont);
            card.Controls.Add(name);

            // The state tags use the page's own filter captions: connected or not, testing or idle.
            RoundedLabel connected = ControlFactory.CreateTag(device.IsConnected() ? StringTable.ConnectedCaption() : StringTable.DisconnectedChoice(),
                device.IsConnected() ? ThemeColors.SendColor : ThemeColors.EditColor, null);
            connected.Left = Spacing;
            connected.Top = CardHeight - connected.Height - Spacing;
            card.Controls.Add(connected);

            RoundedLabel testing = ControlFactory.CreateTag(device.IsTestOngoing() ? StringTable.TestingCaption() : StringTable.IdleChoice(),
                device.IsTestOngoing() ? ThemeColors.ReplyColor : ThemeColors.PanelHighlight, null);
            testing.Left = connected.Right + Spacing;
            testing.Top = connected.Top;
            card.Controls.Add(testing);

            FlowLayoutPanel details = new FlowLayoutPanel() {
                FlowDirection = FlowDirection.LeftToRight,
                Left = Spacing,
                Top = name.Bottom,
                Width = CardWidth - 2 * Spacing,
                Height = connected.Top - name.Bottom
            };
            foreach (string value in new[] { device.Code, device.SeatNumber, device.Ip, device.LastRegno })
            {
                if (!string.IsNullOrEmpty(value))
                    details.Controls.Add(ControlFactory.CreateCaptionLabel(value, 0, 0, 0, 0, AppFonts.BaseFont));
            }
            card.Controls.Add(details);
            return card;
        }

        public void SetDevices(List<DeviceTable> list)
        {
            devices = list;
            NotifyChanged();
        }

        public List<DeviceTable> GetDevices() => devices;
    }
}

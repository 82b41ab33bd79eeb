/*
 * Keeps a narrow coloured status strip with one fixed label showing idle or busy, plus a set of
 * extra entries keyed by id that other code adds and removes. AddItem and RemoveItem keep the
 * dictionary and the container's items in step, then call HandleShade. HandleShade switches the
 * strip colour and the fixed label's icon and text: idle when there are no entries, busy when
 * there are one or more. A caller can pass a stable id so it can remove its entry later, as
 * ServerStatusMonitor does with its starting key; without one, AddItem makes a random id and
 * returns it. A single shared instance is reached through GetInstance.
 */
using Alerts;
using App.Services;
using Charting;
using Support;
using System.Collections.Generic;
using ControlFactory = Charting.ControlFactory;

namespace Svg.Elements
{
    internal class StatusPanel
    {
        private const int ITEM_HEIGHT = 20;
        private const int ICON_SIZE = 16;
        private const int PANEL_WIDTH = 24;
        private const string IDLE_STR = "Ready";
        private const string ACTIVE_STR = "Busy";
        private static StatusPanel ModelInstance;
        private System.Drawing.Image no_signal_image;
        private System.Drawing.Image signal_image;
        private System.Drawing.Color idleColor;
        private System.Drawing.Color activeColor;
        private FlowContainer antennaGroup;
        private ImageTextHoverButton hwLabel;
        /// <summary>
        /// Holds only the added entries, not hwLabel, so a count of zero means idle.
        /// </summary>
        private Dictionary<string, FlowItem> antennaItems;

        public int PanelWidth
        {
            get
            {
                return PANEL_WIDTH;
            }
        }

        public FlowContainer Panel()
        {
            return this.antennaGroup;
        }

        /* CONSTRUCTORS/DESTRUCTORS */
        public StatusPanel()
        {
            this.idleColor = ThemeColors.AccentBase;
            this.activeColor = ThemeColors.DeleteColor;
            // Both icons are tinted white and scaled to 16x16 once here, then swapped onto hwLabel
            // by HandleShade.
            this.no_signal_image = CustomGraphics.ResizeImage(CustomGraphics.Tint(TestCentre.Properties.Resources.no_signal, System.Drawing.Color.White), new System.Drawing.Size(ICON_SIZE, ICON_SIZE), true);
            this.signal_image = CustomGraphics.ResizeImage(CustomGraphics.Tint(TestCentre.Properties.Resources.signal, System.Drawing.Color.White), new System.Drawing.Size(ICON_SIZE, ICON_SIZE), true);
            this.antennaGroup = new FlowContainer(this.idleColor, this.PanelWidth, 4);
            this.antennaItems = new Dictionary<string, FlowItem>();
            this.hwLabel = ControlFactory.CreateAlternateItem(StringTable.IdleStatusText(), this.no_signal_image, Lib.ItemAlignment.Left, StringTable.GetString11(), 26);
            // Style sets the height to 20 and the icon size to 16 on every label, replacing the
            // size given at creation.
            this.Style(this.hwLabel);
            this.antennaGroup.AddItem(this.hwLabel);
        }
        /* END CONSTRUCTORS/DESTRUCTORS */

        /* FUNCTIONS */
        private void Style(FlowItem label)
        {
            label.Font = AppFonts.SmallFont;
            label.ItemHeight = ITEM_HEIGHT;
            label.IconSize = ICON_SIZE;
        }

        private static string RandomString()
        {
            // GetRandomFileName gives a random name of eight characters, a dot and three more,
            // used here only as an id.
            return System.IO.Path.GetRandomFileName();
        }

        public FlowItem GetItem(string id)
        {
            // An unknown id gives null rather than an exception.
            if (!this.antennaItems.ContainsKey(id))
            {
                return null;
            }
            return this.antennaItems[id];
        }

        /*** HW LABEL UPDATE ***/
        public string AddItem(string label, System.Drawing.Image image = null, Lib.ItemAlignment align = Lib.ItemAlignment.Center, string id = null)
        {
            if (image != null)
            {
                // Every supplied image is tinted white before use; a null image is passed on as
                // null.
                image = CustomGraphics.Tint(image, System.Drawing.Color.White);
            }
            // A null or empty id gets a random one. An id already present returns at once, with no
            // new entry and no label change: adding "k" twice leaves one entry and returns "k"
            // both times.
            if (string.IsNullOrEmpty(id))
            {
                id = RandomString();
            }
            else if (this.antennaItems.ContainsKey(id))
            {
                return id;
            }

            ImageTextHoverButton ai = ControlFactory.CreateAlternateItem(label, image, align, StringTable.GetString11(), ICON_SIZE);

            this.Style(ai);

            this.antennaItems[id] = ai;
            this.antennaGroup.AddItem(ai);

            this.HandleShade();

            // Callers keep this id to pass to RemoveItem later.
            return id;
        }

        public void RemoveItem(string id)
        {
            // Removing an unknown id, or one already removed, is ignored.
            if (!this.antennaItems.ContainsKey(id))
            {
                return;
            }

            // The item is removed from the container first, while the dictionary still holds its
            // reference.
            this.antennaGroup.RemoveItem(this.antennaItems[id]);
            this.antennaItems.Remove(id);

            /* Repopulate shade */
            this.HandleShade();
        }

        private void HandleShade()
        {
            // Example: adding one entry turns the strip busy; removing that entry brings the count
            // back to 0 and restores the idle colour, icon and text.
            if (this.antennaItems.Count == 0)
            {
                this.antennaGroup.PanelColor = this.idleColor;
                this.hwLabel.Image = this.no_signal_image;
                this.hwLabel.Text = StringTable.IdleStatusText();
            }
            else
            {
                this.antennaGroup.PanelColor = this.activeColor;
                this.hwLabel.Image = this.signal_image;
                this.hwLabel.Text = StringTable.BusyStatusText();
            }
            
            // Runs after every change so that added or removed items and the new label are laid
            // out again.
            this.antennaGroup.RebuildLayout();
        }

        public static StatusPanel GetInstance()
        {
            if (StatusPanel.ModelInstance == null)
            {
                // Created lazily on first use, then shared by every caller.
                StatusPanel.ModelInstance = new StatusPanel();
            }

            return StatusPanel.ModelInstance;
        }
    }
}

/*
 * Stacks toast popups upward from the bottom of the primary screen's working area, at a horizontal
 * position fixed when the manager is built. Each Show places a popup at the current vertical
 * pointer and then moves the pointer up by the popup's height plus a gap. Popups report their
 * closing through BeforeClose. When none are left open, the id counter and the pointer return to
 * their starting values. GetInstance hands out a single shared manager.
 */
namespace Alerts
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Lib;
    using Support;

    class ToastManager
    {

        private static ToastManager instance;
        /// <summary>
        /// Used as the next popup id and as the index for color rotation; it only returns to 0
        /// through Reset.
        /// </summary>
        int popupCount = 0;
        private int pointerY;

        private ItemAlignment position = ItemAlignment.Right;
        private int width = 400;
        private int itemHeight = 100;
        private int maxHeight = 320;
        /// <summary>
        /// Default colors, assigned in turn to popups that have none of their own.
        /// </summary>
        private string[] colors = { StringTable.GetString261(), StringTable.GetString225(), StringTable.GetString262(), StringTable.GetString5() };
        private int pointerX;
        private int gap = 4;

        private Dictionary<int, PopupWindow> popUpLookup = new Dictionary<int, PopupWindow>();

        private Font font = new Font(StringTable.GetString239(), 12, FontStyle.Regular);

        public int ItemHeight
        {
            get { return itemHeight; }
            set { itemHeight = value; }
        }

        public int MaxHeight
        {
            get { return maxHeight; }
            set { maxHeight = value; }
        }

        public Font ItemFont
        {
            get { return font; }
            set { font = value; }
        }
        /// <summary>
        /// Right alignment with a working-area width of 1920 and a popup width of 400 puts the left
        /// edge at 1920 - 400 - 4 = 1516.
        /// </summary>
        public ToastManager(int width = 400, ItemAlignment position = ItemAlignment.Right)
        {
            this.width = width;
            this.position = position;

            if (position == ItemAlignment.Left)
            {
                this.pointerX = gap;
            }
            else if (position == ItemAlignment.Center)
            {
                this.pointerX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            }
            else
            {
                this.pointerX = Screen.PrimaryScreen.WorkingArea.Width - width - gap;
            }
            this.pointerY = Screen.PrimaryScreen.WorkingArea.Bottom - gap;

        }



        /// <summary>
        /// Ids start at 1, and the fifth popup reuses color index (5 - 1) % 4 = 0. Closing a popup
        /// does not move the others or free its slot; space is reclaimed only once every popup has
        /// closed.
        /// </summary>
        public int Show(PopupOptions config)
        {
            this.popupCount++;

            if (!config.HasColor())
            {
                config.WithColor(ColorTranslator.FromHtml(colors[(popupCount - 1) % colors.Length]));
            }

            PopupWindow popup = new PopupWindow(this.popupCount, config, this.ItemFont, this.width, this.ItemHeight, this.MaxHeight, new Action<int>(BeforeClose));
            this.popUpLookup[this.popupCount] = popup;

            popup.ShowAt(new Point(pointerX, pointerY));
            this.pointerY -= popup.GetHeight() + gap;

            return this.popupCount;
        }

        /// <summary>
        /// Unknown or already-removed ids are ignored, so a repeated callback has no effect.
        /// </summary>
        private void BeforeClose(int id)
        {
            if (!this.popUpLookup.ContainsKey(id)) return;

            this.popUpLookup.Remove(id);
            if (this.popUpLookup.Count == 0)
            {
                this.Reset();
            }
        }

        private void Reset() {
            this.popupCount = 0;
            this.pointerY = Screen.PrimaryScreen.WorkingArea.Bottom - gap;

        }
        public int GetActiveCount()
        {
            return this.popUpLookup.Count;
        }
        /// <summary>
        /// The arguments matter only on the first call; later calls return the existing instance
        /// unchanged.
        /// </summary>
        public static ToastManager GetInstance(int width = 400, ItemAlignment position = ItemAlignment.Right) {
            if (ToastManager.instance == null) {
            instance = new ToastManager(width, position);
            }
            return instance;
        }



    }
}

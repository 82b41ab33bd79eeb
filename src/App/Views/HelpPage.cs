/*
 * Help page whose content is a single link label built from the about_info resource. Tokens in the
 * resource are expanded and the text is rendered, and each rendered block becomes a link whose
 * data is a LinkRouter token that a click sends back to Handle. The layout is built on the first
 * activation.
 */
using App.Services;
using Support;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace App.Views
{
    class HelpPage : Svg.Elements.PageItemBase
    {
        public const string HelpTitle = "Help";

        FlowLayoutPanel contentPanel;

        public HelpPage(string name, Image icon) : base(name, icon)
        {
        }

        /// <summary>
        /// Runs only once, on first activation, because OnActivated calls it only while
        /// itemControl is still null.
        /// </summary>
        void BuildLayout()
        {

            itemControl = new Panel() { Width = 100, Height = 50, AutoScroll = true };

            contentPanel = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.TopDown,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(16)
            };

            itemControl.Controls.Add(contentPanel);

            #region 服务器信息
            Alerts.TemplateRenderer deInfo = new Alerts.TemplateRenderer(ServerSetup.ReplaceTokens(TestCentre.Properties.Resources.about_info));
            LinkLabel serverInfoLabel = CreateInfoLabel(deInfo.Result);
            LinkRouter azServerCopy = LinkRouter.GetInstance();
            // Each key is used as a character offset into deInfo.Result, the label's text, and the
            // link covers the length of that block's text entry.
            foreach (int start in deInfo.BlockCache.Keys)
            {
                Dictionary<string, string> e = deInfo.BlockCache[start];
                string code = azServerCopy.CreateLinkToken(e);
                string text = e[StringTable.GetString731()];
                serverInfoLabel.Links.Add(start, text.Length, code);
            }
            serverInfoLabel.LinkClicked += OnLinkClicked;
            contentPanel.Controls.Add(serverInfoLabel);
            #endregion

            itemControl.Resize += this.OnPanelResize;
        }

        /// <summary>
        /// Links with no data are ignored; otherwise the data is a token registered in BuildLayout.
        /// </summary>
        void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Link.LinkData == null)
            {
                return;
            }
            string text = e.Link.LinkData.ToString();
            LinkRouter.GetInstance().Handle(text);
        }

        /// <summary>
        /// LinkArea(0, 0) leaves no text clickable until links are added explicitly.
        /// </summary>
        static LinkLabel CreateInfoLabel(string text)
        {
            return new LinkLabel()
            {
                Font = AppFonts.BaseFont,
                AutoSize = true,
                ForeColor = Color.Black,
                Text = text,
                LinkArea = new LinkArea(0, 0),
                Margin = new Padding(0, 0, 0, 16)
            };
        }

        ComboBox AddDropDown(string caption, string[] items, int captionWidth, Padding margin)
        {
            ComboBox cs = Charting.ControlFactory.CreateDropDown(200, 0, 0, null);
            cs.Items.AddRange(items);
            Alerts.FilledTextBox field = Charting.ControlFactory.CreateDialogButton(cs, caption, captionWidth, 40, 0);
            field.Margin = margin;
            contentPanel.Controls.Add(field);
            return cs;
        }

        public override void OnActivated()
        {
            if (itemControl == null)
            {
                BuildLayout();
            }
            RefreshLayout();
        }

        public void RefreshLayout()
        {
        }

        public override string GetName()
        {
            return StringTable.GetString2684();
        }

        /// <summary>
        /// Available width is the panel width minus 20 and the content padding. A 500-wide panel
        /// with 16 padding on each side gives 448, and height 0 leaves heights unlimited so labels
        /// wrap.
        /// </summary>
        void OnPanelResize(object sender, EventArgs e)
        {
            int num = itemControl.Width - 20 - contentPanel.Padding.Left - contentPanel.Padding.Right;
            foreach (Control control in contentPanel.Controls)
            {
                // The throwaway width makes the next assignment a real change each time, even when
                // the computed width has not changed.
                control.MaximumSize = new Size(10, 0);
                control.MaximumSize = new Size(num - control.Margin.Left - control.Margin.Right, 0);
            }
        }
    }
}

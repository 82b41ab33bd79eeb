/*
 * Lays out the controls of FlowItems in a single row inside one outer panel, split into three
 * groups: left-aligned items from the left edge, centered items around the middle, and
 * right-aligned items against the right edge. Each group is its own auto-sizing FlowLayoutPanel.
 * RebuildLayout puts every item's control into the group that matches its Alignment, and
 * ArrangePanels then positions the groups. Resize events of the body and of the center and right
 * groups run ArrangePanels again, so positions follow both the panel width and each group's
 * content width.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Lib;

namespace Alerts
{
    class FlowContainer
    {
        /// <summary>
        /// Gap in pixels used as each item's left, top and bottom margin and as the right padding
        /// of the center and right groups.
        /// </summary>
        int edgePadding = 8;
        int rowHeight = 36;
        Color panelColor = Color.Aqua;

        List<FlowItem> items = new List<FlowItem>();

        public int EdgePadding
        {
            get
            {
                return edgePadding;
            }
            set
            {
                edgePadding = value;
                _UpdatePaddingButtomm();
            }
        }

        public int RowHeight
        {
            get
            {
                return rowHeight;
            }
            set
            {
                rowHeight = value;
                _UpdatePaddingButtomm();
            }
        }

        public int TotalHeight()
        {
            // With the defaults this is 36 + 8 * 2 = 52 pixels.
            return RowHeight + EdgePadding * 2;
        }

        public Color PanelColor
        {
            get
            {
                return panelColor;
            }
            set
            {
                panelColor = value;
                _body.BackColor = value;
            }
        }

        Control _left;
        Control _center;
        Control _right;
        Control _body;

        /// <summary>
        /// The groups are created empty and are attached to the body only when ArrangePanels finds
        /// controls in them. The body width of 100 is just a starting value; resizing the body
        /// fires Resize, which repositions the groups.
        /// </summary>
        public FlowContainer(Color bgcolor, int our_panelHeight = 36, int our_paddingBottom = 8)
        {
            panelColor = bgcolor;
            rowHeight = our_panelHeight;
            edgePadding = our_paddingBottom;
            _body = new Panel
            {
                Width = 100,
                Height = TotalHeight(),
                Padding = new Padding(0),
                Margin = new Padding(0),
                BackColor = bgcolor
            };
            _body.Resize += _body_Resize;


            // The left group stays at the body's origin; ArrangePanels sets the Left of the other
            // two groups.
            _left = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.LeftToRight,
                Padding = new Padding(0),
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0),
                Left = 0,
                Top = 0
            };
            _center = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.LeftToRight,
                Padding = new Padding(0, 0, EdgePadding, 0),
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0),
                Top = 0
            };

            _right = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.LeftToRight,
                Padding = new Padding(0, 0, EdgePadding, 0),
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0),
                Top = 0
            };
            _center.Resize += _center_Resize;
            _right.Resize += _right_Resize;

        }

        /// <summary>
        /// Called by the EdgePadding and RowHeight setters to keep the body height and the group
        /// padding in step with the new values.
        /// </summary>
        void _UpdatePaddingButtomm()
        {
            if (_body == null)
            {
                return;
            }
            _body.Height = TotalHeight();
            _center.Padding = new Padding(0, 0, EdgePadding, 0);
            _right.Padding = new Padding(0, 0, EdgePadding, 0);
        }

        void _body_Resize(object sender, EventArgs e)
        {
            ArrangePanels();
        }

        void _center_Resize(object sender, EventArgs e)
        {
            ArrangePanels();
        }

        void _right_Resize(object sender, EventArgs e)
        {
            ArrangePanels();
        }

        public Control GetOuterPanel()
        {
            return _body;
        }

        /// <summary>
        /// Sets the owner so that a later Alignment change triggers RebuildLayout; the item is
        /// appended, so it shows last within its group.
        /// </summary>
        public void AddItem(FlowItem item)
        {
            item.owner = this;
            items.Add(item);

            RebuildLayout();
        }

        public void InsertItem(int i, FlowItem item)
        {
            items.Insert(i, item);

            RebuildLayout();
        }


        public void ClearItems()
        {
            items.Clear();
            RebuildLayout();
        }

        /// <summary>
        /// These remove the item from the list only; its control stays on screen until
        /// RebuildLayout next runs.
        /// </summary>
        public void RemoveItemAt(int i)
        {
            items.RemoveAt(i);
        }
        public void RemoveItem(FlowItem item)
        {
            items.Remove(item);
        }

        /// <summary>
        /// Clears all three groups and re-adds each item's control in list order, so the list order
        /// sets the order within a group. Any alignment other than Left or Center goes to the right
        /// group.
        /// </summary>
        public void RebuildLayout()
        {
            _left.Controls.Clear();
            _center.Controls.Clear();
            _right.Controls.Clear();
            _body.BackColor = panelColor;

            foreach (FlowItem item in items)
            {
                Control widget = item.GetControl();
                // The right margin is zero; the group's right padding supplies the gap after its
                // last item.
                widget.Margin = new Padding(EdgePadding, EdgePadding, 0, EdgePadding);
                if (item.Alignment == ItemAlignment.Left)
                {
                    _left.Controls.Add(widget);
                }
                else if (item.Alignment == ItemAlignment.Center)
                {
                    _center.Controls.Add(widget);
                }
                else
                {
                    _right.Controls.Add(widget);
                }
            }

            ArrangePanels();
        }

        /// <summary>
        /// Attaches a group to the body only while it holds controls and detaches it when it is
        /// empty. The center group gets Left = (body width - group width) / 2, so a 400-pixel body
        /// and a 120-pixel group give 140. The right group gets Left = body width - group width, so
        /// the same sizes give 280, and its right padding keeps the last item off the edge.
        /// </summary>
        public void ArrangePanels()
        {
            int panelW = _body.Width;

            if (_left.Controls.Count > 0)
            {
                if (_left.Parent == null)
                    _body.Controls.Add(_left);
            }
            else
            {
                if (_left.Parent != null)
                    _left.Parent = null;
            }

            if (_center.Controls.Count > 0)
            {
                _center.Left = (panelW - _center.ClientRectangle.Width) / 2;
                if (_center.Parent == null)
                    _body.Controls.Add(_center);
            }
            else
            {
                if (_center.Parent != null)
                    _center.Parent = null;
            }

            if (_right.Controls.Count > 0)
            {
                _right.Left = panelW - _right.ClientRectangle.Width;
                if (_right.Parent == null)
                    _body.Controls.Add(_right);
            }
            else
            {
                if (_right.Parent != null)
                    _right.Parent = null;
            }
        }
    }
}

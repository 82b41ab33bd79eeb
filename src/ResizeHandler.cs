/*
 * Recomputes the layout of WinForms child controls when a resize or similar event fires, by
 * rewriting their Width, Height, Left and Top, and in some variants their MinimumSize or
 * MaximumSize. Most handlers take the container as sender and walk its Controls collection in
 * collection order. They scale children in proportion, stretch every child or the last one,
 * centre, dock, wrap a parent around its children, or stack children. Two private helpers pick the
 * last child and measure the space before it; the stretch-last and by-child handlers share them,
 * and a FlowLayoutPanel is measured differently from other containers. Nothing is shared but two
 * constants, so each call works only from the geometry present at that moment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The class keeps no state, so one handler can be attached to many containers at once.
/// </summary>
public static class ResizeHandler // Apply to the Form OnResize and Panels OnResize
{
    /// <summary>
    /// Smallest parent width or height, in pixels, at which the guarded handlers do any work; below
    /// it they return without touching the children.
    /// </summary>
    private const int MIN_BORDER_WIDTH = 2; //pixels
    /// <summary>
    /// Floor applied through Math.Max to computed widths and also to heights, so a parent shrunk
    /// below its gaps leaves a child 1 pixel wide or high rather than zero or negative.
    /// </summary>
    private const int MIN_CONTROL_WIDTH = 1; //pixels, cannot be zero for error

    /// <summary>
    /// Scales the sender's children so their widths keep their current proportions and together
    /// fill the client width less the gaps between them. Example: client width 300, child A at Left
    /// 10 width 50, child B at Left 70 width 100; the gaps of 10 and 10 leave 280, so A becomes
    /// 50*280/150 = 93.3, rounded to 93, and B becomes 186.7, rounded to 187. A keeps Left 10 and B
    /// moves to 103.
    /// </summary>
    public static void ResizeWidthProp_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender; int parentWidth = arg.ClientSize.Width;

        // No children means nothing to scale, and Controls[0] below needs at least one.
        if (arg.Controls.Count == 0 || arg.Width < (MIN_BORDER_WIDTH)) return;
        int parPadLeft = arg.Padding.Left, parPadRight = arg.Padding.Right;
        int parAvailWidth = parentWidth;
        int count = arg.Controls.Count;
        double totalCtrlWidth = 0, totalCtrlSpace = 0;
        int marginBeforeControl = 0;
        // The loop takes collection order as left-to-right order. Each step subtracts the gap
        // between the previous child's Right (0 for the first child) and this child's Left, so
        // parAvailWidth ends as the client width minus every gap. Children out of order give
        // negative gaps, which add to the available width.
        for (int i = (0); i < (count); i += 1)
        {
            Control currCtrl = arg.Controls[i];
            totalCtrlWidth += currCtrl.Width;
            totalCtrlSpace += (currCtrl.Margin.Left + currCtrl.Margin.Right);
            parAvailWidth -= (currCtrl.Left - marginBeforeControl);
            marginBeforeControl = currCtrl.Right;
        }
        // Only the first child keeps its Left; each later child starts at the previous child's new
        // Right, so the gaps after the first one close up.
        int accumLeft = arg.Controls[0].Left;
        for (int i = (0); i < (count); i += 1)
            if (totalCtrlWidth != 0)
            {
                Control ctrl = arg.Controls[i];
                // The double total keeps the fraction, and Convert.ToInt32 rounds to the nearest
                // integer with ties to even, so the widths can miss parAvailWidth by up to half a
                // pixel per child. The totalCtrlWidth check prevents division by zero; when every
                // child is zero wide, nothing changes.
                ctrl.Width = Math.Max((MIN_CONTROL_WIDTH), Convert.ToInt32((ctrl.Width * parAvailWidth) / (totalCtrlWidth)));
                ctrl.Left = accumLeft; accumLeft = ctrl.Right;
            }
    }

    /// <summary>
    /// Works like ResizeWidthProp_OnResize, but the proportions come from each child's MinimumSize
    /// width, and the scaled value is stored back as the new minimum. A child with a minimum width
    /// of 0 adds nothing to the total and ends at MIN_CONTROL_WIDTH.
    /// </summary>
    public static void ResizeMinWidthProp_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender; int parentWidth = arg.ClientSize.Width;
        if (arg.Controls.Count == 0 || arg.Width < (MIN_BORDER_WIDTH)) return;
        int parPadLeft = arg.Padding.Left, parPadRight = arg.Padding.Right;
        int parAvailWidth = parentWidth;
        int count = arg.Controls.Count;
        double totalCtrlWidth = 0, totalCtrlSpace = 0;
        int marginBeforeControl = 0;
        for (int i = (0); i < (count); i += 1)
        {
            Control currCtrl = arg.Controls[i];
            totalCtrlWidth += currCtrl.MinimumSize.Width;
            totalCtrlSpace += (currCtrl.Margin.Left + currCtrl.Margin.Right);
            parAvailWidth -= (currCtrl.Left - marginBeforeControl);
            marginBeforeControl = currCtrl.Right;
        }
        int accumLeft = arg.Controls[0].Left;
        for (int i = (0); i < (count); i += 1)
            if (totalCtrlWidth != 0)
            {
                Control ctrl = arg.Controls[i];
                // Raising MinimumSize alone would grow the control, but lowering it leaves the old
                // width in place, so the Width assignment after it is what shrinks the control.
                ctrl.MinimumSize = new Size(Math.Max((MIN_CONTROL_WIDTH), Convert.ToInt32((ctrl.MinimumSize.Width * parAvailWidth) / (totalCtrlWidth))), ctrl.MinimumSize.Height);
                ctrl.Width = ctrl.MinimumSize.Width;
                ctrl.Left = accumLeft; accumLeft = ctrl.Right;
            }
    }

    /// <summary>
    /// Works like ResizeMinWidthProp_OnResize, with proportions taken from MaximumSize widths. If
    /// every child has a MaximumSize width of 0 (no limit in WinForms), the total is 0 and nothing
    /// changes. A single 0 among non-zero widths becomes a limit of MIN_CONTROL_WIDTH.
    /// </summary>
    public static void ResizeMaxWidthProp_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender; int parentWidth = arg.ClientSize.Width;
        if (arg.Controls.Count == 0 || arg.Width < (MIN_BORDER_WIDTH)) return;
        int parPadLeft = arg.Padding.Left, parPadRight = arg.Padding.Right;
        int parAvailWidth = parentWidth;
        int count = arg.Controls.Count;
        double totalCtrlWidth = 0, totalCtrlSpace = 0;
        int marginBeforeControl = 0;
        for (int i = (0); i < (count); i += 1)
        {
            Control currCtrl = arg.Controls[i];
            totalCtrlWidth += currCtrl.MaximumSize.Width;
            totalCtrlSpace += (currCtrl.Margin.Left + currCtrl.Margin.Right);
            parAvailWidth -= (currCtrl.Left - marginBeforeControl);
            marginBeforeControl = currCtrl.Right;
        }
        int accumLeft = arg.Controls[0].Left;
        for (int i = (0); i < (count); i += 1)
            if (totalCtrlWidth != 0)
            {
                Control ctrl = arg.Controls[i];
                // The maximum is written before Width because WinForms clamps Width to
                // MaximumSize, and a width set first would be cut back to the old limit.
                ctrl.MaximumSize = new Size(Math.Max((MIN_CONTROL_WIDTH), Convert.ToInt32((ctrl.MaximumSize.Width * parAvailWidth) / (totalCtrlWidth))), ctrl.MaximumSize.Height);
                ctrl.Width = ctrl.MaximumSize.Width;
                ctrl.Left = accumLeft; accumLeft = ctrl.Right;
            }
    }

    /// <summary>
    /// Vertical form of ResizeWidthProp_OnResize, working on Top and Height, which also subtracts
    /// every child's top and bottom margins. Example: client height 200, children at Top 0 and Top
    /// 50, each 50 high with margins of 3: there are no gaps, the margins total 12, and 188 is
    /// shared, so each child becomes 94 high and they sit at 0 and 94.
    /// </summary>
    public static void ResizeHeightProp_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender; int parentHeight = arg.ClientSize.Height;
        int parPadTop = arg.Padding.Top, parPadBottom = arg.Padding.Bottom;
        int parAvailHeight = parentHeight;
        if (arg.Controls.Count == 0 || arg.Height < (MIN_BORDER_WIDTH)) return;
        int count = arg.Controls.Count;
        double totalCtrlHeight = 0, totalCtrlSpace = 0;
        int marginBeforeControl = 0;
        for (int i = (0); i < (count); i += 1)
        {
            Control currCtrl = arg.Controls[i];
            totalCtrlHeight += currCtrl.Height;
            totalCtrlSpace += currCtrl.Margin.Top + currCtrl.Margin.Bottom;
            parAvailHeight -= (currCtrl.Top - marginBeforeControl);
            marginBeforeControl = currCtrl.Bottom;
        }
        // Margins are removed as one sum after the loop, so gaps and margins both reduce the
        // height shared out.
        parAvailHeight -= (int)totalCtrlSpace;
        int accumTop = arg.Controls[0].Top;
        for (int i = (0); i < (count); i += 1)
            if (totalCtrlHeight != 0)
            {
                Control ctrl = arg.Controls[i];
                ctrl.Height = Math.Max((MIN_CONTROL_WIDTH), Convert.ToInt32((ctrl.Height * parAvailHeight) / (totalCtrlHeight)));
                ctrl.Top = accumTop; accumTop = ctrl.Bottom;
            }
    }

    /// <summary>
    /// Height form of ResizeMinWidthProp_OnResize; Height is set after the new minimum so that a
    /// lower minimum also shrinks the control.
    /// </summary>
    public static void ResizeMinHeightProp_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender; int parentHeight = arg.ClientSize.Height;
        int parPadTop = arg.Padding.Top, parPadBottom = arg.Padding.Bottom;
        int parAvailHeight = parentHeight;
        if (arg.Controls.Count == 0 || arg.Height < (MIN_BORDER_WIDTH)) return;
        int count = arg.Controls.Count;
        double totalCtrlHeight = 0, totalCtrlSpace = 0;
        int marginBeforeControl = 0;
        for (int i = (0); i < (count); i += 1)
        {
            Control currCtrl = arg.Controls[i];
            totalCtrlHeight += currCtrl.MinimumSize.Height;
            totalCtrlSpace += currCtrl.Margin.Top + currCtrl.Margin.Bottom;
            parAvailHeight -= (currCtrl.Top - marginBeforeControl);
            marginBeforeControl = currCtrl.Bottom;
        }
        parAvailHeight -= (int)totalCtrlSpace;
        int accumTop = arg.Controls[0].Top;
        for (int i = (0); i < (count); i += 1)
            if (totalCtrlHeight != 0)
            {
                Control ctrl = arg.Controls[i];
                ctrl.MinimumSize = new Size(ctrl.MinimumSize.Width, Math.Max((MIN_CONTROL_WIDTH), Convert.ToInt32((ctrl.MinimumSize.Height * parAvailHeight) / (totalCtrlHeight))));
                ctrl.Height = ctrl.MinimumSize.Height;
                ctrl.Top = accumTop; accumTop = ctrl.Bottom;
            }
    }

    /// <summary>
    /// Height form of ResizeMaxWidthProp_OnResize, with the same rule for a maximum of 0 and the
    /// same order of limit before size.
    /// </summary>
    public static void ResizeMaxHeightProp_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender; int parentHeight = arg.ClientSize.Height;
        int parPadTop = arg.Padding.Top, parPadBottom = arg.Padding.Bottom;
        int parAvailHeight = parentHeight;
        if (arg.Controls.Count == 0 || arg.Height < (MIN_BORDER_WIDTH)) return;
        int count = arg.Controls.Count;
        double totalCtrlHeight = 0, totalCtrlSpace = 0;
        int marginBeforeControl = 0;
        for (int i = (0); i < (count); i += 1)
        {
            Control currCtrl = arg.Controls[i];
            totalCtrlHeight += currCtrl.MaximumSize.Height;
            totalCtrlSpace += currCtrl.Margin.Top + currCtrl.Margin.Bottom;
            parAvailHeight -= (currCtrl.Top - marginBeforeControl);
            marginBeforeControl = currCtrl.Bottom;
        }
        parAvailHeight -= (int)totalCtrlSpace;
        int accumTop = arg.Controls[0].Top;
        for (int i = (0); i < (count); i += 1)
            if (totalCtrlHeight != 0)
            {
                Control ctrl = arg.Controls[i];
                ctrl.MaximumSize = new Size(ctrl.MaximumSize.Width, Math.Max((MIN_CONTROL_WIDTH), Convert.ToInt32((ctrl.MaximumSize.Height * parAvailHeight) / (totalCtrlHeight))));
                ctrl.Height = ctrl.MaximumSize.Height;
                ctrl.Top = accumTop; accumTop = ctrl.Bottom;
            }
    }

    /// <summary>
    /// Gives each child the client width less a side gap and leaves its position alone. In a
    /// FlowLayoutPanel the gap is the child's left and right margins; elsewhere it is twice the
    /// child's Left, so the space on the right mirrors the space on the left. Example: client width
    /// 400 and a child at Left 20 gives width 360.
    /// </summary>
    public static void StretchAllWidth_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (!(arg.Controls.Count > 0) || !(arg.Width >= (MIN_BORDER_WIDTH))) return;
        int width = arg.ClientSize.Width + 0;
        int padLeft = arg.Padding.Left, padRight = arg.Padding.Right;
        int availableWidth = width;
        // This is an exact type test, so a class derived from FlowLayoutPanel takes the Left-based
        // branch.
        bool isFlowPanel = arg.GetType() == typeof(FlowLayoutPanel);
        foreach (Control ctrl in arg.Controls)
        {
            int marginxy = isFlowPanel ? (ctrl.Margin.Left + ctrl.Margin.Right) : ctrl.Left + ctrl.Left;
            ctrl.Width = Math.Max((MIN_CONTROL_WIDTH), (int)(availableWidth - (int)marginxy));
        }
    }

    /// <summary>
    /// Same as StretchAllWidth_Resize, except the parent's left and right padding are removed first
    /// and the result goes to MinimumSize before Width. A child whose minimum already equals the
    /// target is skipped, so sizes are not rewritten on every resize.
    /// </summary>
    public static void StretchAllMinWidth_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (!(arg.Controls.Count > 0) || !(arg.Width >= (MIN_BORDER_WIDTH))) return;
        int width = arg.ClientSize.Width + 0;
        int padding = arg.Padding.Left + arg.Padding.Right;
        int availableWidth = width - (int)padding;
        bool isFlowPanel = arg.GetType() == typeof(FlowLayoutPanel);
        foreach (Control ctrl in arg.Controls)
        {
            int marginxy = isFlowPanel ? (ctrl.Margin.Left + ctrl.Margin.Right) : ctrl.Left + ctrl.Left;
            int newWidth = (int)availableWidth - (int)marginxy;
            if (ctrl.MinimumSize.Width != newWidth)
            {
                ctrl.MinimumSize = new Size(Math.Max((MIN_CONTROL_WIDTH), (int)(newWidth)), ctrl.MinimumSize.Height);
                ctrl.Width = newWidth;
            }
        }
    } 

    /// <summary>
    /// Uses the side-gap rule of StretchAllWidth_Resize without removing padding, and stores the
    /// result as MaximumSize width and then as Width, setting the limit first so the width is not
    /// clamped to the old one.
    /// </summary>
    public static void StretchAllMaxWidth_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (!(arg.Controls.Count > 0) || !(arg.Width >= (MIN_BORDER_WIDTH))) return;
        int width = arg.ClientSize.Width + 0;
        int padLeft = arg.Padding.Left, padRight = arg.Padding.Right;
        int availableWidth = width;
        bool isFlowPanel = arg.GetType() == typeof(FlowLayoutPanel);
        foreach (Control ctrl in arg.Controls)
        {
            int marginxy = isFlowPanel ? (ctrl.Margin.Left + ctrl.Margin.Right) : ctrl.Left + ctrl.Left;
            ctrl.MaximumSize = new Size(Math.Max((MIN_CONTROL_WIDTH), (int)(availableWidth - (int)marginxy)), ctrl.MaximumSize.Height);
            ctrl.Width = (int)(availableWidth - (int)marginxy);
        }
    }

    /// <summary>
    /// Vertical form of StretchAllWidth_Resize: each child's height becomes the client height less
    /// twice its Top, or less its top and bottom margins in a FlowLayoutPanel.
    /// </summary>
    public static void StretchAllHeight_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (!(arg.Controls.Count > 0) || !(arg.Height >= (MIN_BORDER_WIDTH))) return;
        int height = arg.ClientSize.Height + 0;
        int padTop = arg.Padding.Top, padBottom = arg.Padding.Bottom;
        int availableHeight = height;
        bool isFlowPanel = arg.GetType() == typeof(FlowLayoutPanel);
        foreach (Control ctrl in arg.Controls)
        {
            int marginxy = isFlowPanel ? (ctrl.Margin.Top + ctrl.Margin.Bottom) : ctrl.Top + ctrl.Top;
            ctrl.Height = Math.Max((MIN_CONTROL_WIDTH), (int)(availableHeight - (int)marginxy));
        }
    }

    /// <summary>
    /// Vertical form that writes MinimumSize height before Height; unlike
    /// StretchAllMinWidth_Resize, it updates every child on each call.
    /// </summary>
    public static void StretchAllMinHeight_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (!(arg.Controls.Count > 0) || !(arg.Height >= (MIN_BORDER_WIDTH))) return;
        int height = arg.ClientSize.Height + 0;
        int padTop = arg.Padding.Top, padBottom = arg.Padding.Bottom;
        int availableHeight = height;
        bool isFlowPanel = arg.GetType() == typeof(FlowLayoutPanel);
        foreach (Control ctrl in arg.Controls)
        {
            int marginxy = isFlowPanel ? (ctrl.Margin.Top + ctrl.Margin.Bottom) : ctrl.Top + ctrl.Top;
            ctrl.MinimumSize = new Size(ctrl.MinimumSize.Width, Math.Max((MIN_CONTROL_WIDTH), (int)(availableHeight - (int)marginxy)));
            ctrl.Height = (int)(availableHeight - (int)marginxy);
        }
    }

    /// <summary>
    /// Vertical form that writes MaximumSize height before Height, so the height is not clamped to
    /// the previous maximum.
    /// </summary>
    public static void StretchAllMaxHeight_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (!(arg.Controls.Count > 0) || !(arg.Height >= (MIN_BORDER_WIDTH))) return;
        int height = arg.ClientSize.Height + 0;
        int padTop = arg.Padding.Top, padBottom = arg.Padding.Bottom;
        int availableHeight = height;
        bool isFlowPanel = arg.GetType() == typeof(FlowLayoutPanel);
        foreach (Control ctrl in arg.Controls)
        {
            int marginxy = isFlowPanel ? (ctrl.Margin.Top + ctrl.Margin.Bottom) : ctrl.Top + ctrl.Top;
            ctrl.MaximumSize = new Size(ctrl.MaximumSize.Width, Math.Max((MIN_CONTROL_WIDTH), (int)(availableHeight - (int)marginxy)));
            ctrl.Height = (int)(availableHeight - (int)marginxy);
        }
    }

    /// <summary>
    /// Stretches only the child that GetWidthLastOffsetTillConStart picks as last, giving it the
    /// width left after the space before it. Example: client width 500, padding 5 on each side,
    /// last child at Left 300 with margins of 3: 490 - 306 = 184.
    /// </summary>
    public static void StretchLastWidth_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (!(arg.Controls.Count > 0) || !(arg.Width >= (MIN_BORDER_WIDTH))) return;
        int width = arg.ClientSize.Width + 0;
        int padding = arg.Padding.Left + arg.Padding.Right;
        int availableWidth = width - (int)padding;
        Control lastCtrl; int lastMarginLeftRight = GetWidthLastOffsetTillConStart(arg, out lastCtrl);
        // When the space before the last child already uses the whole width, the child keeps its
        // size rather than being forced to MIN_CONTROL_WIDTH.
        if ((availableWidth - (int)lastMarginLeftRight) <= 0) return;
        lastCtrl.Width = Math.Max((MIN_CONTROL_WIDTH), (int)(availableWidth - (int)lastMarginLeftRight));
    }

    /// <summary>
    /// Same computation as StretchLastWidth_Resize, passed through MinimumSize first. With no early
    /// return, no remaining space drops the minimum and the width to MIN_CONTROL_WIDTH.
    /// </summary>
    public static void StretchLastMinWidth_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (!(arg.Controls.Count > 0) || !(arg.Width >= (MIN_BORDER_WIDTH))) return;
        int width = arg.ClientSize.Width + 0;
        int padding = arg.Padding.Left + arg.Padding.Right;
        int availableWidth = width - (int)padding;
        Control lastCtrl; int lastMarginLeftRight = GetWidthLastOffsetTillConStart(arg, out lastCtrl);
        lastCtrl.MinimumSize = new Size(Math.Max((MIN_CONTROL_WIDTH), (int)(availableWidth - (int)lastMarginLeftRight)), lastCtrl.MinimumSize.Height);
        lastCtrl.Width = lastCtrl.MinimumSize.Width;
    }

    /// <summary>
    /// Same computation stored as the MaximumSize width, then copied to Width so the control takes
    /// the full new limit.
    /// </summary>
    public static void StretchLastMaxWidth_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (!(arg.Controls.Count > 0) || !(arg.Width >= (MIN_BORDER_WIDTH))) return;
        int width = arg.ClientSize.Width + 0;
        int padding = arg.Padding.Left + arg.Padding.Right;
        int availableWidth = width - (int)padding;
        Control lastCtrl; int lastMarginLeftRight = GetWidthLastOffsetTillConStart(arg, out lastCtrl);
        lastCtrl.MaximumSize = new Size(Math.Max((MIN_CONTROL_WIDTH), (int)(availableWidth - (int)lastMarginLeftRight)), lastCtrl.MaximumSize.Height);
        lastCtrl.Width = lastCtrl.MaximumSize.Width;
    }

    /// <summary>
    /// Vertical form of StretchLastWidth_Resize using GetHeightLastOffsetTillConTop; with no space
    /// left, the height falls to MIN_CONTROL_WIDTH instead of the call returning early.
    /// </summary>
    public static void StretchLastHeight_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender; int noOfCtrls = arg.Controls.Count;
        if (!(arg.Controls.Count > 0) || !(arg.Height >= (MIN_BORDER_WIDTH))) return;
        int height = arg.ClientSize.Height + 0;
        int padding = arg.Padding.Top + arg.Padding.Bottom;
        int availableHeight = height - (int)padding;
        Control lastCtrl; int lastMarginTopBtm = GetHeightLastOffsetTillConTop(arg, out lastCtrl);
        int remainingHeight = availableHeight - lastMarginTopBtm;
        lastCtrl.Height = Math.Max((MIN_CONTROL_WIDTH), (int)(remainingHeight));
    }

    /// <summary>
    /// Minimum-height form: the result goes to MinimumSize height, then to Height.
    /// </summary>
    public static void StretchLastMinHeight_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender; int noOfCtrls = arg.Controls.Count;
        if (!(arg.Controls.Count > 0) || !(arg.Height >= (MIN_BORDER_WIDTH))) return;
        int height = arg.ClientSize.Height + 0;
        int padding = arg.Padding.Top + arg.Padding.Bottom;
        int availableHeight = height - (int)padding;
        Control lastCtrl; int lastMarginTopBtm = GetHeightLastOffsetTillConTop(arg, out lastCtrl);
        lastCtrl.MinimumSize = new Size(lastCtrl.MinimumSize.Width, Math.Max((MIN_CONTROL_WIDTH), (int)(availableHeight - (int)lastMarginTopBtm)));
        lastCtrl.Height = lastCtrl.MinimumSize.Height;
    }

    /// <summary>
    /// Maximum-height form: the result goes to MaximumSize height, then to Height.
    /// </summary>
    public static void StretchLastMaxHeight_Resize(object sender, EventArgs e)
    {
        Control arg = (Control)sender; int noOfCtrls = arg.Controls.Count;
        if (!(arg.Controls.Count > 0) || !(arg.Height >= (MIN_BORDER_WIDTH))) return;
        int height = arg.ClientSize.Height + 0;
        int padding = arg.Padding.Top + arg.Padding.Bottom;
        int availableHeight = height - (int)padding;
        Control lastCtrl; int lastMarginTopBtm = GetHeightLastOffsetTillConTop(arg, out lastCtrl);
        lastCtrl.MaximumSize = new Size(lastCtrl.MaximumSize.Width, Math.Max((MIN_CONTROL_WIDTH), (int)(availableHeight - (int)lastMarginTopBtm)));
        lastCtrl.Height = lastCtrl.MaximumSize.Height;
    }

    /// <summary>
    /// Picks the child to treat as last on the horizontal axis and returns the space before its
    /// content. In a FlowLayoutPanel it takes the last child in collection order and, when the flow
    /// runs LeftToRight, adds the widths and margins of the visible children before it; the last
    /// child's own margins are added in every case. In other containers it takes the child with the
    /// greatest Left, with ties going to the later child because of &gt;=, and returns that Left
    /// plus its margins. The container must have children, since the flow branch indexes count - 1.
    /// </summary>
    private static int GetWidthLastOffsetTillConStart(Control arg, out Control ctrl)
    {
        int compareLeftPos = -100, counter = 0, count = arg.Controls.Count, totalCtrlSpace = 0;
        if (arg.GetType() == typeof(FlowLayoutPanel))
        {
            ctrl = arg.Controls[count - 1]; var aArg = (FlowLayoutPanel)(object)arg;
            FlowDirection flowDir = aArg.FlowDirection;
            for (int i = (0); i < (count - 1); i += 1)
            {
                Control currCtrl = arg.Controls[i];
                // In any other flow direction the earlier children are not summed, and only the
                // last child's margins are returned.
                if (currCtrl.Visible && (flowDir == FlowDirection.LeftToRight))
                {
                    totalCtrlSpace += (currCtrl.Margin.Left + currCtrl.Margin.Right + currCtrl.Width);
                }
            }
            totalCtrlSpace += (ctrl.Margin.Left + ctrl.Margin.Right);
        }
        else
        {
            // Placeholder that keeps ctrl definitely assigned; with at least one child, the
            // counter == 0 test replaces it on the first pass, so the -100 start value is never
            // compared.
            ctrl = new Control();
            foreach (Control ctrlItm in arg.Controls)
            {
                if ((counter == 0) || (ctrlItm.Left >= compareLeftPos)) { compareLeftPos = ctrlItm.Left; ctrl = ctrlItm; }
                counter += 1;
            }
            totalCtrlSpace += (ctrl.Margin.Left + ctrl.Margin.Right + ctrl.Left);
        }
        return totalCtrlSpace;
    }

    /// <summary>
    /// Vertical twin of GetWidthLastOffsetTillConStart: it sums the heights and top and bottom
    /// margins of earlier visible children for a TopDown FlowLayoutPanel, and otherwise takes the
    /// child with the greatest Top.
    /// </summary>
    private static int GetHeightLastOffsetTillConTop(Control arg, out Control ctrl)
    {
        int compareTopPos = -100, counter = 0, count = arg.Controls.Count, totalCtrlSpace = 0;
        if (arg.GetType() == typeof(FlowLayoutPanel))
        {
            ctrl = arg.Controls[count - 1]; var aArg = (FlowLayoutPanel)(object)arg;
            FlowDirection flowDir = aArg.FlowDirection;
            for (int i = (0); i < (count - 1); i += 1)
            {
                Control currCtrl = arg.Controls[i];
                if (currCtrl.Visible && (flowDir == FlowDirection.TopDown))
                {
                    totalCtrlSpace += (currCtrl.Margin.Top + currCtrl.Margin.Bottom + currCtrl.Height);
                }
            }
            totalCtrlSpace += (ctrl.Margin.Top + ctrl.Margin.Bottom);
        }
        else
        {
            ctrl = new Control();
            foreach (Control ctrlItm in arg.Controls)
            {
                if ((counter == 0) || (ctrlItm.Top >= compareTopPos)) { compareTopPos = ctrlItm.Top; ctrl = ctrlItm; }
                counter += 1;
            }
            totalCtrlSpace += (ctrl.Margin.Top + ctrl.Margin.Bottom + ctrl.Top);
        }
        return totalCtrlSpace;
    }
    
    /// <summary>
    /// Centres the first child horizontally in the client width less padding, without resizing it.
    /// Example: client width 410 with padding of 5 on each side gives 400; a child 100 wide with
    /// margins of 3 gets Left (400 - 106) / 2 = 147. Integer division drops an odd half pixel, and
    /// a child wider than the space gets a negative Left.
    /// </summary>
    public static void CenterWidth_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (arg.Controls.Count > 0 && arg.Width >= 1)
        {
            Control ctrl = arg.Controls[0];
            int width = arg.ClientSize.Width + 0;
            int padding = arg.Padding.Left + arg.Padding.Right;
            int availableWidth = width - (int)padding;
            ctrl.Left = (availableWidth - (ctrl.Width + ctrl.Margin.Left + ctrl.Margin.Right)) / 2;
        }
    }

    /// <summary>
    /// Vertical centring of the first child by the same halving of the leftover space; only Top
    /// changes.
    /// </summary>
    public static void CenterHeight_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (arg.Controls.Count > 0 && arg.Height >= 1)
        {
            Control ctrl = arg.Controls[0];
            int height = arg.ClientSize.Height + 0;
            int padding = arg.Padding.Top + arg.Padding.Bottom;
            int availableHeight = height - (int)padding;
            ctrl.Top = (availableHeight - (ctrl.Height + ctrl.Margin.Top + ctrl.Margin.Right)) / 2;
        }
    }

    /// <summary>
    /// Centres every child vertically on its own, so children of equal height end at the same Top;
    /// horizontal positions are untouched.
    /// </summary>
    public static void CenterAllHeight_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        int count = arg.Controls.Count;
        if (count > 0 && arg.Height >= 1)
        {
            for (int i = (0); i < (count); i += 1)
            {
                Control ctrl = arg.Controls[i];
                int height = arg.ClientSize.Height + 0;
                int padding = arg.Padding.Top + arg.Padding.Bottom;
                int availableHeight = height - (int)padding;
                ctrl.Top = (availableHeight - (ctrl.Height + ctrl.Margin.Top + ctrl.Margin.Right)) / 2;
            }
        }
    }

    /// <summary>
    /// Reads the share from the child's current Left and Width, so each call starts from the layout
    /// the previous call left.
    /// </summary>
    public static void CenterWidthWithProp_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (arg.Controls.Count > 0 && arg.Width > 0)
        {
            Control ctrl = arg.Controls[0];
            int width = arg.ClientSize.Width + 0;
            int padding = arg.Padding.Left + arg.Padding.Right;
            int availableWidth = width - (int)padding;
            // Keeps the old ratio of width to (width + both side gaps). For example, width 100 at
            // Left 50 in 400 free gives 400*100/200 = 200. Left = 0 with Width = 0 keeps width 0.
            int tmp = ctrl.Left; int tmp2 = ctrl.Width + 2 * tmp;
            ctrl.Width = ((availableWidth - (ctrl.Margin.Left + ctrl.Margin.Right)) * ctrl.Width) / Math.Max(tmp2, 1);
            // Centring must follow the width change because it uses the new width; in the example
            // above, width 200 in 400 with no margins gives Left 100.
            ctrl.Left = (availableWidth - (ctrl.Width + ctrl.Margin.Left + ctrl.Margin.Right)) / 2;
        }
    }

    /// <summary>
    /// Applies the same rescale and centring to every child, each measured from its own Left and
    /// Width, so children of different widths centre on the same midpoint and can overlap.
    /// </summary>
    public static void CenterAllWidthWithProp_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        int count = arg.Controls.Count;
        if (count > 0 && arg.Width > 0)
        {
            for (int i = (0); i < (count); i += 1)
            {
                Control ctrl = arg.Controls[i];
                int width = arg.ClientSize.Width + 0;
                int padding = arg.Padding.Left + arg.Padding.Right;
                int availableWidth = width - (int)padding;
                int tmp = ctrl.Left; int tmp2 = ctrl.Width + 2 * tmp;
                ctrl.Width = ((availableWidth - (ctrl.Margin.Left + ctrl.Margin.Right)) * ctrl.Width) / Math.Max(tmp2, 1);
                ctrl.Left = (availableWidth - (ctrl.Width + ctrl.Margin.Left + ctrl.Margin.Right)) / 2;
            }
        }
    }

    /// <summary>
    /// Moves the last child in collection order so its Right lands on the client width less
    /// padding, keeping its width. Example: client width 400 with padding of 10 on each side gives
    /// 380; a child with Right 300 moves 80 to the right.
    /// </summary>
    public static void DockLastControlRight(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        int noOfcontrols = arg.Controls.Count;
        if (noOfcontrols > 0)
        {
            Control controlTodock = arg.Controls[noOfcontrols - 1];
            int rightPosOfCtrl = controlTodock.Right;
            int width = arg.ClientSize.Width + 0;
            int padding = arg.Padding.Left + arg.Padding.Right;
            int availableWidth = width - (int)padding;
            int newlocX = availableWidth - rightPosOfCtrl;
            controlTodock.Left = controlTodock.Left + newlocX;
        }
    }

    /// <summary>
    /// Attached to a container, this sets the height of the container's parent to the lowest Bottom
    /// among the container's children, with no border, padding or offset added.
    /// </summary>
    public static void WrapHeight_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        int count = arg.Controls.Count;
        int lastControlBottom = 0;
        if (count > 0)
        {
            foreach (Control controlX in arg.Controls)
            {
                // Because the maximum starts at 0, the result is never negative.
                lastControlBottom = Math.Max(controlX.Bottom, lastControlBottom);
            }
            arg.Parent.Height = lastControlBottom;
        }
    }


    /// <summary>
    /// Horizontal twin of WrapHeight_OnResize, using the rightmost child's Right.
    /// </summary>
    public static void WrapWidth_OnResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        int count = arg.Controls.Count;
        int lastControlRight = 0;
        if (count > 0)
        {
            foreach (Control controlX in arg.Controls)
            {
                lastControlRight = Math.Max(controlX.Right, lastControlRight);
            }
            arg.Parent.Width = lastControlRight;
        }
    }

    /// <summary>
    /// Attached to a child, this makes its parent end at the child's Bottom. For a FlowLayoutPanel
    /// parent it instead adds this child's client height to the offset
    /// GetHeightLastOffsetTillConTop measures for the parent's last child, which is this child only
    /// when it is last. A child with no parent yet is skipped.
    /// </summary>
    public static void WrapHeightByChild_0nResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (arg.Parent is null) return;
        int height = arg.Bottom;
        if (arg.Parent.GetType() == typeof(FlowLayoutPanel))
        {
            Control ctrl; var tmp = GetHeightLastOffsetTillConTop(arg.Parent, out ctrl);
            height = tmp + arg.ClientSize.Height;
        }
        arg.Parent.Height = height;
    }

    /// <summary>
    /// Width twin of WrapHeightByChild_0nResize.
    /// </summary>
    public static void WrapWidthByChild_0nResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (arg.Parent is null) return;
        int width = arg.Right;
        if (arg.Parent.GetType() == typeof(FlowLayoutPanel))
        {
            Control ctrl; var tmp = GetWidthLastOffsetTillConStart(arg.Parent, out ctrl);
            width = tmp + arg.ClientSize.Width;
        }
        arg.Parent.Width = width;
    }

    /// <summary>
    /// Attached to a child, this makes it as wide as its parent's client area, less the last-child
    /// offset when the parent is a FlowLayoutPanel. Setting MinimumSize to the same width first
    /// keeps an earlier, larger minimum from blocking the shrink.
    /// </summary>
    public static void StretchChildWidth_0nResize(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        if (arg.Parent is null) return;
        int width = arg.Parent.ClientSize.Width;
        if (arg.Parent.GetType() == typeof(FlowLayoutPanel))
        {
            Control ctrl; var tmp = GetWidthLastOffsetTillConStart(arg.Parent, out ctrl);
            width -= tmp;
        }
        arg.MinimumSize = new Size(width, arg.MinimumSize.Height);
        arg.Width = width;
    }

    /// <summary>
    /// Sets the browser's height to the scroll height of the loaded page body. The early returns
    /// skip empty documents and missing bodies, and the last check skips a redundant assignment
    /// when the height already matches.
    /// </summary>
    public static void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
        var aArg = (WebBrowser)sender;
        if (string.IsNullOrEmpty(aArg.DocumentText))
        {
            return;
        }
        if (aArg.Document == null || aArg.Document.Body == null)
        {
            return;
        }
        var height = aArg.Document.Body.ScrollRectangle.Height;
        if (height == aArg.Height)
        {
            return;
        }
        aArg.Height = height;
    }

    /// <summary>
    /// Not an event handler: it lays children out left to right, treating each child's current Left
    /// as a gap after the previous child's Right. Example: two children at Left 5 with widths 50
    /// and 30; the first stays at 5 (Right 55), the second moves to 60 (Right 90), and the
    /// container becomes 90 + 5 = 95 wide. A second call adds the gaps again, since the shifted
    /// Left values are read as gaps.
    /// </summary>
    public static void StackHorizontally(Control ctrl, bool wrapParent = true)
    {
        if (ctrl.Controls.Count == 0) return;

        int acm = 0;

        foreach (Control item in ctrl.Controls)
        {
            item.Left = acm + item.Left;
            acm = item.Right;
        }

        if (wrapParent) ctrl.Width = acm + ctrl.Controls[0].Left;
    }

    /// <summary>
    /// Vertical twin: each Top is a gap below the previous Bottom, and with wrapParent the
    /// container's height becomes the last Bottom plus the first child's Top.
    /// </summary>
    public static void StackVertically(Control ctrl, bool wrapParent = true)
    {
        if (ctrl.Controls.Count == 0) return;
        int acm = 0;

        foreach (Control item in ctrl.Controls)
        {
            item.Top = acm + item.Top;
            acm = item.Bottom;
        }

        if (wrapParent) ctrl.Height = acm + ctrl.Controls[0].Top;
    }

    /// <summary>
    /// Attached to a child: after it resizes, only the next sibling in collection order moves, so
    /// that its Left meets this child's Right. The last child has no next sibling and returns.
    /// </summary>
    public static void PushNextSiblingRight_Resize(object sender, EventArgs e)
    {
        var aArg = sender as Control;
        if (aArg.Parent is null) return;
        Control parent = aArg.Parent;
        int count = parent.Controls.Count;
        int idx = parent.Controls.IndexOf(aArg);
        if (idx + 1 == count) return;
        parent.Controls[idx + 1].Left = aArg.Right;
    }

    /// <summary>
    /// Sizes the sender to its Text as measured by MeasureString in its Font, adding 15 pixels of
    /// width and 10 of height. Example: a measured 62.4 by 15.6 gives 62 + 15 = 77 wide and 16 + 10
    /// = 26 high, because Convert.ToInt32 rounds to the nearest integer.
    /// </summary>
    public static void TextOnChange(object sender, EventArgs e)
    {
        Control arg = (Control)sender;
        int boarder = 10;
        var newTxtWidthHeight = arg.CreateGraphics().MeasureString(arg.Text, arg.Font);

        int newWidth = Convert.ToInt32(newTxtWidthHeight.Width) + boarder + 5;
        int newHeight = Convert.ToInt32(newTxtWidthHeight.Height) + boarder;

        arg.Width = newWidth;
        arg.Height = newHeight;
    }
}

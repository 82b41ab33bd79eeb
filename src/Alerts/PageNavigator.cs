using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NiceViews;
using Support;

namespace Alerts
{
    // A control using which the user can switch between pages
    // Next to the page switch buttons is a combobox which can be used for direct page switching
    // It is designed to be used together with PageSource, which provides the ItemCount and GetItem methods

    internal class PageNavigator : Control
    {
        // Can choose how many items are in a page
        // Properties
        // Page size
        public int PageSize
        {
            get
            {
                return itemsPerPage;
            }
            set
            {
                // Page size must be at least 1, since PageCount divides the item count by it.
                if (value < 1)
                    throw new Exception(StringTable.GetString263());
                itemsPerPage = value;
                // Changing the page size rebuilds the page list and always goes back to the first
                // page.
                SwitchPageFromButton();
            }
        }
        // Related PageSource
        public PageSource Source { get { return pageSource; } set { pageSource = value; if (pageSource != null) { pageSource.AddChanged(Source_Changed); } SwitchPageFromButton(); } }
        // Current page
        private int CurrentPage
        {
            get
            {
                return currentPage;
            }
        }

        private int currentPage;
        // Text to write in front of page numbers
        public string Prefix
        {
            get
            {
                return pagingText;
            }
            set
            {
                pagingText = value;
            }
        }
        public FlowDirection ItemDirection
        {
            get
            {
                return flowDirection;
            }
            set
            {
                // Setting the same direction again does nothing, so the current page is kept.
                if (flowDirection == value)
                    return;
                flowDirection = value;
                innerPanel.FlowDirection = value;
                // A new direction rebuilds the page list and returns to the first page.
                SwitchPageFromButton();
            }
        }
        // Inner components
        private Panel upperPanel;
        private Panel lowerPanel;
        private FlowLayoutPanel innerPanel;


        private RoundButton backButton;
        private RoundButton forwardButton;
        private ComboBox pageSelector;
        private Panel bottomContainerPanel;

        private int itemsPerPage = 10;
        private PageSource pageSource;
        private string pagingText = StringTable.GetString264();
        private FlowDirection flowDirection = FlowDirection.TopDown;
        // sizes
        private const int cBottomPanelHeight = 50;
        private const int cControlsVerticalMargin = 2;
        private const int cInnerPanelLeftMargin = 20;
        private const int cInnerPanelTopMargin = 20;
        private const int cRoundButtonHeight = 32;
        private const int cRoundButtonRadius = 16;
        private const int cRoundButtonWidth = 100;
        private const int cRoundButtonXMargin = 6;
        // colors
        private const string cBottomPanelBackColor = "#F5F5F5";
        private const string cComboBoxForeColor = "#000000";
        private Font pageFont = new Font(StringTable.GetString239(), 12, FontStyle.Regular);
        public PageNavigator()
        {
            makeComponents();
        }
        private void makeComponents()
        {
            upperPanel = new Panel() { Top = 0, Left = 0, AutoScroll = true };
            lowerPanel = new Panel() { Left = 0, Height = cBottomPanelHeight };
            // The inner panel grows and shrinks with its items; upperPanel scrolls when it gets
            // taller than the visible area.
            innerPanel = new FlowLayoutPanel() { Top = cInnerPanelTopMargin, Left = cInnerPanelLeftMargin, FlowDirection = flowDirection, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            upperPanel.Controls.Add(innerPanel);
            // back and forward buttons
            backButton = makeRoundButton(StringTable.GetString265());
            forwardButton = makeRoundButton(StringTable.GetString266());
            // page selector
            pageSelector = new ComboBox() { Width = 100, Font = pageFont, DropDownStyle = ComboBoxStyle.DropDownList, Margin = new Padding(4, 6, 4, 0), Cursor = Cursors.Hand, Left = cRoundButtonXMargin, Top = 2 };
            // bottompanel inner container
            bottomContainerPanel = new Panel() { Padding = new Padding(0), Visible = false };
            bottomContainerPanel.Controls.Add(backButton);
            bottomContainerPanel.Controls.Add(pageSelector);
            bottomContainerPanel.Controls.Add(forwardButton);
            // The buttons and selector are stacked left to right in the order added: back,
            // selector, forward. The container size below reads forwardButton's position, so it
            // has to come after stacking.
            ResizeHandler.StackHorizontally(bottomContainerPanel, true);
            // Container width ends at the right edge of the last stacked control plus the same
            // margin used on the left.
            bottomContainerPanel.Width = forwardButton.Right + cRoundButtonXMargin;
            bottomContainerPanel.Height = forwardButton.Bottom + cControlsVerticalMargin;
            // lowerpanel
            lowerPanel.Controls.Add(bottomContainerPanel);
            // eventhandlers
            upperPanel.Resize += upperPanel_Resize;
            pageSelector.SelectedIndexChanged += pageSelector_SelectedIndexChanged;
            backButton.Click += backButton_Click;
            forwardButton.Click += forwardButton_Click;
            lowerPanel.Resize += bottomPanel_Resize;
            Controls.Add(upperPanel);
            Controls.Add(lowerPanel);
            // With no source set yet this only clears the inner panel; the real fill happens when
            // Source or PageSize is set.
            SwitchPageFromButton();
        }

        // Event handling
        // when we add an item to the panel we should resize inner controls
        private void ResizeInnerControls()
        {
            // Item widths are only stretched for a top-down list; other directions keep each
            // item's own width.
            if (flowDirection != FlowDirection.TopDown)
                return;
            int innerPanelWidth = innerPanel.MaximumSize.Width;
            int innerPanelWidthOffset = innerPanel.Padding.Left + innerPanel.Padding.Right;
            foreach (Control control in innerPanel.Controls)
            {
                // Each item fills the locked panel width, less its margins, the panel padding and
                // 2 extra pixels. Example: width 560, margins 3+3, padding 0 gives 552.
                control.Width = innerPanelWidth - control.Margin.Left - control.Margin.Right - innerPanelWidthOffset - 2;
            }
        }
        protected override void OnResize(EventArgs e)
        {
            int myWidth = ClientRectangle.Width;
            int myHeight = ClientRectangle.Height;
            // OnResize can run before the panels are added in the constructor; skip layout until
            // then.
            if (Controls.Count == 0)
                return;
            // When too small to fit the bottom panel plus some space above it, the panels keep
            // their last layout.
            if (myWidth < 10 || myHeight <= cBottomPanelHeight)
            {
                base.OnResize(e);
                return;
            }
            upperPanel.Height = myHeight - cBottomPanelHeight;
            upperPanel.Width = myWidth;
            lowerPanel.Width = myWidth;
            // The lower panel is pinned to the bottom; upperPanel takes all the height above it.
            lowerPanel.Top = myHeight - lowerPanel.Height;
            base.OnResize(e);
        }
        // make new roundbutton
        private RoundButton makeRoundButton(string text)
        {
            return new RoundButton() { Height = cRoundButtonHeight, Radius = cRoundButtonRadius, Width = cRoundButtonWidth, Text = text, FillColor = ColorTranslator.FromHtml(StringTable.GetString258()), Font = pageFont, ForeColor = ColorTranslator.FromHtml(StringTable.GetString259()), Cursor = Cursors.Hand, Left = cRoundButtonXMargin, Top = cControlsVerticalMargin };
        }
        // Refill combobox and keep the current page
        private void fillCombobox()
        {
            // Clearing the items also fixes the case where the source now has no items, since no
            // page is loaded again below.
            innerPanel.Controls.Clear();
            if (pageSource == null)
                return; // cannot do anything since we don't have a related source
            pageSelector.Items.Clear();
            // Calculate and display number of pages
            int maxPages = PageCount();
            string[] res = new string[maxPages];
            for (int i = 0; i < maxPages; i++)
            {
                res[i] = pagingText + StringTable.GetString27() + (i + 1);
            }
            pageSelector.Items.AddRange(res);
            // Calculate current page again
            currentPage = Math.Min(Math.Max(1, currentPage), maxPages);
            if (currentPage > 0)
                pageSelector.SelectedIndex = currentPage - 1;
        }
        // Fill combobox and switch to first page
        private void SwitchPageFromButton()
        {
            innerPanel.Controls.Clear();
            if (pageSource == null)
                return; // cannot do anything since we don't have a related source
            // Resetting to 0 before selecting index 0 makes sure the first page is loaded from
            // scratch.
            currentPage = 0;
            pageSelector.Items.Clear();
            // Calculate and display number of pages
            int maxPages = PageCount();
            string[] res = new string[maxPages];
            for (int i = 0; i < maxPages; i++)
            {
                res[i] = pagingText + StringTable.GetString27() + (i + 1);
            }
            pageSelector.Items.AddRange(res);
            if (maxPages > 0)
                pageSelector.SelectedIndex = 0;
        }
        public int PageCount()
        {
            // Callers must have a source set; this reads pageSource without a null check.
            int numberOfItems = pageSource.ItemCount();
            if (numberOfItems == 0)
                return 0;
            // Rounds up so a partial last page counts. Example: 23 items at 10 per page gives 3
            // pages.
            return (int)Math.Ceiling((float)numberOfItems / (float)itemsPerPage);
        }
        // change page from combobox
        private void ChangePageFromBox()
        {
            // An empty selector means there are no pages, so the panel is just cleared.
            if (pageSelector.Items.Count == 0)
            {
                innerPanel.Controls.Clear();
                return;
            }
            // Combo indices start at 0 and pages at 1.
            ChangePage(pageSelector.SelectedIndex + 1);
        }
        // open new page
        private void ChangePage(int newPage)
        {
            innerPanel.Controls.Clear();
            if (pageSource == null)
                return; // cannot do anything since we don't have a related source
            currentPage = newPage;
            int numberOfItems = pageSource.ItemCount();
            if (numberOfItems == 0)
            {
                // With no items the whole navigation area is hidden.
                bottomContainerPanel.Visible = false;
                return;
            }
            bottomContainerPanel.Visible = true;
            int start = (currentPage - 1) * itemsPerPage;
            int numberOfPages = PageCount();
            // Back is hidden on the first page and forward on the last; the selector only shows
            // when there is more than one page.
            backButton.Visible = currentPage > 1;
            forwardButton.Visible = currentPage < numberOfPages;
            pageSelector.Visible = numberOfPages > 1;
            // A page past the end shows no items, but the buttons are still updated.
            if (currentPage > numberOfPages)
                return;
            // The last page may be partial. Example: 23 items, 10 per page, page 3 starts at 20
            // and adds 3.
            int itemsToAdd = Math.Min(itemsPerPage, numberOfItems - start);
            Control[] items = new Control[itemsToAdd];
            for (int i = 0; i < itemsToAdd; i++) // add items from the source
                items[i] = pageSource.GetItem(i + start);
            // Items are added in one AddRange and then stretched to the panel width.
            innerPanel.Controls.AddRange(items);
            ResizeInnerControls();
        }
        // Event handlers
        private void Source_Changed(PageSource sender)
        {
            // A change in the source keeps the current page where possible, unlike a change in
            // size or direction.
            fillCombobox();
        }
        // when we resize the panel we should resize some inner controls as well
        private void upperPanel_Resize(object sender, EventArgs e)
        {
            // Set and lock width of details panel (to remove auto size fall back to top left corner bug)
            innerPanel.MinimumSize = new Size(0, 0);
            // The width leaves the same margin on the right as innerPanel.Left on the left.
            innerPanel.MaximumSize = new Size(upperPanel.Width - innerPanel.Left * 2, 0);
            innerPanel.MinimumSize = new Size(upperPanel.Width - innerPanel.Left * 2, 0);
        }
        private void pageSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangePageFromBox();
        }
        // back
        private void backButton_Click(object sender, EventArgs e)
        {
            // Buttons only move the selector; the page is loaded by the SelectedIndexChanged
            // handler.
            if (pageSelector.SelectedIndex > 0)
                pageSelector.SelectedIndex--;
        }
        // skip forward
        private void forwardButton_Click(object sender, EventArgs e)
        {
            if (pageSelector.SelectedIndex < pageSelector.Items.Count - 1)
                pageSelector.SelectedIndex++;
        }
        // We need these controls to be anchored in the center of lowerPanel
        private void bottomPanel_Resize(object sender, EventArgs e)
        {
            int myWidth = lowerPanel.Width;
            int myHeight = lowerPanel.Height;
            // Keeps the buttons centred in the lower panel at any width.
            bottomContainerPanel.Left = (myWidth - bottomContainerPanel.Width) / 2;
            bottomContainerPanel.Top = (myHeight - bottomContainerPanel.Height) / 2;
        }
    }
}

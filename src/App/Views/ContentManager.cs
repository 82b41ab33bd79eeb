/*
 * Defines the content page and the management panel it adds. The panel lets the user add packages
 * to the service from ServiceLocator.GetApiService() in three ways: from a local zip, by picking
 * an entry from a catalog bundled as a resource, or from a typed URL. The panel's control is built
 * on first activation, and every dialog and file picker uses that control's form as owner, so
 * OnActivated must have run. File imports run on a background worker here and refresh the list
 * whenever they finish. Both download paths go through Charting.UrlDownloader and refresh only
 * when the code is found afterwards.
 */
using System;

using C = Charting.ControlFactory;
using NiceViews;

using System.Windows.Forms;
using Lib;
using App.Services;
using Alerts;

namespace App.Views
{
    class ContentSection : Svg.Elements.PageDefinition
    {
        public const string ContentKey = "Content";
        /// <summary>
        /// The page uses the same StringTable.pat() text for its title in GetTitle and adds the
        /// management panel as its item.
        /// </summary>
        public ContentSection() : base(Support.StringTable.pat(), TestCentre.Properties.Resources.quiz)
        {
            this.items.Add(new ManagePanel2(Support.StringTable.qhc(), TestCentre.Properties.Resources.content_add_remove));
        }

        /// <summary>
        /// OnActivated runs before ItemControl because ManagePanel2 builds its control lazily, so
        /// the control exists before it is returned.
        /// </summary>
        public override Control CreateItemControl(int index)
        {
            this.items[index].OnActivated();
            return this.items[index].ItemControl();
        }

        public override string GetTitle() { return Support.StringTable.pat(); }
    }

    class ManagePanel2 : Svg.Elements.PageItemBase
    {
        public const string ManageKey = "Manage";

        private Alerts.PageNavigator navigator;
        private DeviceGroupList contentList;
        private Svg.Elements.ContextMenuBuilder contextMenu;

        /// <summary>
        /// Catalog of downloadable entries, parsed once in BuildControl. Its index order is the
        /// order of the combo box in PickOnlineContent.
        /// </summary>
        private ContentCatalog catalog;

        public ManagePanel2(String label, System.Drawing.Image icon) : base(label, icon) {}

        /// <summary>
        /// Lays out the add button with its three-item menu above a navigator that fills the rest
        /// of the panel. It then binds the navigator to a list built from the API service.
        /// </summary>
        private void BuildControl()
        {
            this.itemControl = new System.Windows.Forms.Panel()
            {
                Width = 100,
                Height = 50,
            };

            int margin = 16;
            //
            // menu button
            //

            var menuButton = Charting.ControlFactory.CreateRoundButton(
                Support.StringTable.oxu(),
                100,
                32,
                32,
                margin,
                ThemeColors.AddColor,
                null
            );

            menuButton.Image = CustomGraphics.Tint(TestCentre.Properties.Resources.add, System.Drawing.Color.White);

            this.contextMenu = new Svg.Elements.ContextMenuBuilder();
            this.contextMenu.AddItem(Support.StringTable.qmc(), TestCentre.Properties.Resources.content, this.PromptContentCode, Keys.None);
            this.contextMenu.AddItem(Support.StringTable.qmd(), TestCentre.Properties.Resources.content, this.PickOnlineContent, Keys.None);
            this.contextMenu.AddItem(Support.StringTable.owo(), TestCentre.Properties.Resources.content, this.PromptDownloadUrl, Keys.None);

            // The menu opens just below the button, at its left edge.
            menuButton.Click += (m, n) => {
                this.contextMenu.ShowAt(menuButton, new System.Drawing.Point(0, menuButton.Height));
            };

            this.itemControl.Controls.Add(menuButton);

            //
            // list
            //
            catalog = new ContentCatalog(TestCentre.Properties.Resources.online_contents);

            this.navigator = new Alerts.PageNavigator()
            {
                Width = 100,
                Height = 50,
                Top = menuButton.Bottom,
                Left = margin
            };

            this.navigator.ItemDirection = System.Windows.Forms.FlowDirection.LeftToRight;

            this.itemControl.Controls.Add(this.navigator);
            // The navigator is sized only in this handler. With the panel at 800 by 600, a Left of
            // 16 and a Top of 48, it becomes 768 by 536, leaving the margin on the right and
            // bottom.
            this.itemControl.Resize += (object m, EventArgs n) =>
            {
                this.navigator.Width = this.itemControl.Width - this.navigator.Left - margin;
                this.navigator.Height = this.itemControl.Height - this.navigator.Top - margin;
            };

            // The service is reloaded before the list is built from it, and NotifyChanged then
            // makes the navigator show the list.
            ServiceLocator.GetApiService().Reload();
            this.contentList = new DeviceGroupList(ServiceLocator.GetApiService());
            this.navigator.Source = this.contentList;
            this.contentList.NotifyChanged();
        }

        /// <summary>
        /// Builds the control only once, on first activation; later activations reuse it.
        /// </summary>
        public override void OnActivated()
        {
            if (this.itemControl == null) this.BuildControl();
            this.Refresh();
        }

        //
        // methods
        //
        public void Refresh()
        {
        }

        private void PromptContentCode()
        {
            Alerts.ModalForm dialog = Charting.ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            Svg.Elements.TextInputPanel nameBox = dialog.AddTextField(Support.StringTable.pfw(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString11(), null);
            Charting.ControlFactory.AttachInputValidator(nameBox, Support.StringTable.njy(), Support.StringTable.qme());
            dialog.AddCancelButton(Support.StringTable.GetString138());
            dialog.PrependButton(Support.StringTable.oyb(), null, (sender, args) =>
            {
                // Returning without Dismiss keeps the dialog open while the code is invalid or
                // empty. The code is then trimmed and upper-cased, so " abc " becomes "ABC".
                if (nameBox.HasError() || string.IsNullOrEmpty(nameBox.Value())) return;
                String code = nameBox.Value().Trim().ToUpper();
                dialog.Dismiss();

                // A code already in the service's entries asks for confirmation first, because the
                // import replaces that package.
                if (ServiceLocator.GetApiService().Entries().ContainsKey(code))
                {
                    this.ConfirmReplace(code);
                } else this.ImportFromFile(code);
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());
            dialog.Title = Support.StringTable.qld();
            dialog.AnimateOnShow = true;
            dialog.AnimateOnClose = true;

            dialog.ShowDialog(this.itemControl.FindForm());
        }

        /// <summary>
        /// Cancel does nothing. The replace button goes straight to the file picker with the same
        /// code.
        /// </summary>
        private void ConfirmReplace(String code)
        {
            Alerts.ModalForm dialog = Charting.ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);

            dialog.AddLabel(Support.StringTable.qmf(), false, System.Drawing.ContentAlignment.MiddleCenter, 1f, 1f, false, Support.StringTable.GetString11(), null);
            dialog.AddCancelButton(Support.StringTable.GetString138());
            dialog.PrependButton(Support.StringTable.qmg(), null, (sender, args) =>
            {
                dialog.Dismiss();
                this.ImportFromFile(code);
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());

            dialog.Title = Support.StringTable.qmh() + code + Support.StringTable.ozq();
            dialog.AnimateOnShow = true;
            dialog.AnimateOnClose = true;

            dialog.ShowDialog(this.itemControl.FindForm());
        }

        /// <summary>
        /// The code is upper-cased here too, so a mixed-case argument still imports under the
        /// upper-case name. Only OK or Yes from the file dialog starts an import; any other result
        /// does nothing.
        /// </summary>
        private void ImportFromFile(String code)
        {
            var contentCode = code;
            contentCode = contentCode.ToUpper();

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = Support.StringTable.qmi();

            switch (fileDialog.ShowDialog(this.itemControl.FindForm()))
            {
                case DialogResult.Yes:
                case DialogResult.OK:
                    var sourcePath = fileDialog.FileName;
                    var progressId = Svg.Elements.StatusPanel.GetInstance().AddItem
                        (Support.StringTable.ozr(),
                        TestCentre.Properties.Resources.content,
                        ItemAlignment.Center,
                        null
                    );
                    // The import runs off the UI thread. The completion callback refreshes the
                    // list and removes the progress item whether or not the import worked, then
                    // judges success by whether ContainsEntry finds the code.
                    Alerts.BackgroundRunner.RunInBackground(() => { ServiceLocator.GetApiService().ImportContent(sourcePath, contentCode); }, () =>
                    {
                        String titleCaption = Support.StringTable.qkz();
                        this.contentList.NotifyChanged();
                        Svg.Elements.StatusPanel.GetInstance().RemoveItem(progressId);
                        if (ServiceLocator.GetApiService().ContainsEntry(contentCode))
                        {
                            Svg.Elements.Notifier.ShowNotification(titleCaption, Support.StringTable.qla() + contentCode, null);
                            return;
                        }
                        C.ShowMessageDialog(Support.StringTable.rdz(), titleCaption, Support.StringTable.GetString11(), null, null);
                    });
                    break;
            }
        }

        private void PickOnlineContent()
        {
            // Both the catalog and URL dialogs check the code with a ranged-text validator whose
            // bounds are 3 and 20.
            Alerts.FieldValidator validator = Alerts.FieldValidator.CreateRangedText(Support.StringTable.pfw(), 3, 20);
            Alerts.ModalForm dialog = Charting.ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            Svg.Elements.DropDownField catalogCombo = dialog.AddComboField(Support.StringTable.qmj(), this.catalog.Names(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString11(), null);
            Svg.Elements.TextInputPanel nameBox = dialog.AddTextField(Support.StringTable.pfw(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString11(), validator);
            // Choosing an entry fills the code box with that entry's name from the catalog, looked
            // up by the combo's selected index. With no selection, the box is set to
            // GetString11().
            catalogCombo.AsComboBox().SelectedIndexChanged += (m, n) =>
            {
                if (string.IsNullOrEmpty(catalogCombo.Value()))
                {
                    nameBox.InnerTextBox().Text = Support.StringTable.GetString11();
                    return;
                }

                var ht = this.catalog.GetName(catalogCombo.AsComboBox().SelectedIndex);
                nameBox.InnerTextBox().Text = ht;
            };

            dialog.Title = Support.StringTable.qmk();
            dialog.AnimateOnClose = false;

            dialog.AddCancelButton(Support.StringTable.GetString138());
            dialog.PrependButton(Support.StringTable.qml(), null, (m, n) =>
            {
                // Nothing happens until an entry is selected and the code passes validation. The
                // code is passed on as typed, without the Trim and ToUpper of the other two
                // prompts. The URL comes from the catalog entry at the same index.
                if (string.IsNullOrEmpty(catalogCombo.Value())) return;
                String code = nameBox.Value();
                if (nameBox.HasError()) return;

                var ht = this.catalog.GetPath(catalogCombo.AsComboBox().SelectedIndex);

                dialog.Dismiss();
                this.DownloadContent(ht, code);
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());

            dialog.ShowDialog(this.itemControl.FindForm());
        }

        private void PromptDownloadUrl()
        {
            Alerts.FieldValidator validator = Alerts.FieldValidator.CreateRangedText(Support.StringTable.pfw(), 3, 20);
            Alerts.ModalForm dialog = Charting.ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            // nameBox holds the URL, which is not checked here; DownloadContent turns it away
            // later if it is not a package link.
            Svg.Elements.TextInputPanel nameBox = dialog.AddTextField(Support.StringTable.qmm(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString11(), null);
            Svg.Elements.TextInputPanel codeBox = dialog.AddTextField(Support.StringTable.pfw(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString11(), validator);

            dialog.AddCancelButton(Support.StringTable.GetString138());
            dialog.PrependButton(Support.StringTable.oyb(), null, (m, n) =>
            {
                String url = nameBox.Value();
                if (codeBox.HasError() || string.IsNullOrEmpty(codeBox.Value())) return;
                String code = codeBox.Value().Trim().ToUpper();

                dialog.Dismiss();
                this.DownloadContent(url, code);
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());

            dialog.Title = Support.StringTable.qmn();
            dialog.AnimateOnShow = true;
            dialog.AnimateOnClose = false;

            dialog.ShowDialog(this.itemControl.FindForm());
        }

        private void DownloadContent(String url, String code)
        {
            // A URL not starting with StringTable.qmo() gets the qmp() prefix before it is
            // checked, so an address typed without it can still pass IsPackageUrl.
            if (!url.StartsWith(Support.StringTable.qmo())) url = Support.StringTable.qmp() + url;
            var downloader = new Charting.UrlDownloader(url, OnContentInstalled);

            // Only URLs that pass IsPackageUrl are downloaded; anything else shows a message and
            // nothing is fetched.
            if (!downloader.IsPackageUrl())
            {
                Charting.ControlFactory.ShowMessageDialog(Support.StringTable.qmq(), Support.StringTable.qmr(), Support.StringTable.GetString11(), null, null);
                return;
            }
            downloader.DownloadPackage(code);
        }

        public override string GetName() { return Support.StringTable.qhc(); }

        /// <summary>
        /// Passed to UrlDownloader, which calls it only after an install that leaves the code in
        /// the service's entries.
        /// </summary>
        private void OnContentInstalled() => this.contentList.NotifyChanged();
    }
}

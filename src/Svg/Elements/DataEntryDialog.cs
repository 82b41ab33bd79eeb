/*
 * Shows a modal dialog with an editable grid whose columns come from a title-to-type map, and on
 * proceed hands every grid row back to a caller-supplied action as a list of string maps. Show
 * builds the grid and modal through Initialise the first time, or after the modal is disposed.
 * Later calls to Show only re-parent and unhide the existing modal. UploadToServer hides the
 * dialog rather than closing it, so the same instance, with whatever rows were entered, can be
 * shown again.
 */
using Alerts;
using Charting;
using NiceViews;
using Support;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ControlFactory = Charting.ControlFactory;

namespace Svg.Elements
{
    internal class DataEntryDialog
    {
        private string executeString;
        /// <summary>
        /// Keys are the column names and also the keys of each row map passed to executeAction;
        /// values are the column data types.
        /// </summary>
        private Dictionary<string, Type> titles;
        private Action<List<Dictionary<string, string>>> executeAction;
        private DataGridViewEx gridView;
        private ModalForm inputFileDialog;
        /// <summary>
        /// The constructor always overwrites this initial value with its proceed argument, which
        /// defaults to the literal "Proceed".
        /// </summary>
        private string proceedString = StringTable.ProceedText();

        public DataEntryDialog(Dictionary<string, Type> valuesForTitles, string execute, Action<List<Dictionary<string, string>>> executeAction, string proceed = "Proceed")
        {
            this.titles = valuesForTitles;
            this.executeAction = executeAction;
            this.executeString = execute;
            this.proceedString = proceed;
        }

        private void Initialise()
        {
            /* Initialisation */
            this.gridView = ControlFactory.CreateExtendedGrid(200, 400);
            this.gridView.ReadOnly = false;
            this.gridView.EditMode = DataGridViewEditMode.EditOnKeystroke;
            this.gridView.AllowUserToAddRows = true;
            this.gridView.AllowUserToDeleteRows = true;
            this.gridView.AllowUserToOrderColumns = false;
            // Mono's grid throws while it binds the columns when it sizes them by the cells of the
            // new row (AllCells): the entry grid's columns are sized by their headers.
            this.gridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            // Must follow the gridView assignment, because ResetGrid returns without doing
            // anything while gridView is null.
            this.ResetGrid();

            this.inputFileDialog = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);

            this.inputFileDialog.AnimateOnShow = false;
            this.inputFileDialog.AnimateOnClose = false;

            this.inputFileDialog.AddControlSized(this.gridView, 1, 1, false, StringTable.GetString11());
            this.inputFileDialog.Title = this.executeString;
            // The proceed button's handler is UploadToServer, which is the only path that delivers
            // rows to executeAction.
            this.inputFileDialog.PrependButton(this.proceedString, null, new EventHandler(this.UploadToServer), StringTable.GetString11(), StringTable.GetString11());
        }

        /// <summary>
        /// Before the first Show this is a no-op; afterwards it replaces the grid's table with a
        /// new one, discarding all entered rows.
        /// </summary>
        public void ResetGrid()
        {
            if (this.gridView == null)
            {
                /* Cant reset if not initialised */
                return;
            }

            DataTable table = new DataTable();
            foreach (string key in this.titles.Keys)
            {
                table.Columns.Add(key, this.titles[key]);
            }
            // Seeds one blank row; if the user leaves it blank it still reaches UploadToServer,
            // where its unset cells hold DBNull and convert to empty strings.
            table.Rows.Add(table.NewRow());

            /* Initialise gridview to contain a single empty row */
            this.gridView.DataSource = table;
        }

        public void Show(Form owner)
        {
            // A missing or disposed modal is rebuilt from scratch, which also gives a fresh grid
            // with a single blank row.
            if (this.inputFileDialog == null || this.inputFileDialog.IsDisposed)
            {
                this.Initialise();
                // Blocks until the dialog ends, for example when UploadToServer hides it.
                this.inputFileDialog.ShowDialog(owner);
                // Mono leaves the owner disabled when the dialog ends by being hidden (UploadToServer).
                if (owner != null) owner.Enabled = true;
            }
            else
            {
                /* Reapply on top of the correct window */
                this.inputFileDialog.Owner = owner;
                // This path reuses the hidden modal, keeping its grid rows, and shows it by
                // setting Visible rather than through ShowDialog.
                this.inputFileDialog.Visible = true;
            }
        }

        public void CloseDialog()
        {
            // Does nothing if the dialog was never built or has already been disposed.
            if (this.inputFileDialog == null || this.inputFileDialog.IsDisposed)
            {
                return;
            }

            this.inputFileDialog.Dismiss();
        }

        private void UploadToServer(object sender, EventArgs e)
        {
            // Hiding first ends the blocking ShowDialog in Show while keeping the form undisposed
            // for reuse.
            this.inputFileDialog.Visible = false;

            /* Validate */
            DataTable table = (DataTable)this.gridView.DataSource;

            // Every row in the table is sent; blank rows are not filtered out.
            int numLines = table.Rows.Count;

            List<Dictionary<string, string>> mapping = new List<Dictionary<string, string>>();
            for (int i = 0; i < numLines; i++)
            {
                Dictionary<string, string> map = new Dictionary<string, string>();
                foreach (string key in this.titles.Keys) { 
                    // Example: titles {Name: string, Age: int} and a row with "x" and 30 gives the
                    // map {"Name": "x", "Age": "30"}.
                    map[key] = table.Rows[i][key].ToString();
                }

                mapping.Add(map);
            }

            // If no action was given, the collected rows are discarded.
            this.executeAction?.Invoke(mapping);
        }
    }
}

/*
 * Runs a results page: a toolbar of load and filter entries, plus sort, analyze/send and export
 * drop-down menus, above a result table. Filter criteria live in tempData. Each filter action
 * first calls resetFilters to clear every criterion, then sets its own keys and calls loadResults.
 * loadResults hands tempData to wt.hmi with a callback that sorts the rows by sortOrder and fills
 * the table. Small nested state classes carry the owner, the dialog and the title that each
 * dialog's event handler needs. EnsureLoaded must run first, because createControl builds lee and
 * seeds tempData, and everything else reads both.
 */
using a;
using b;
using c;
using d;
using Widgets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TestCentre;
using NiceViews;
using Lib;
using Data = System.Collections.Generic.Dictionary<string, string>;
using ListData = System.Collections.Generic.List<string>;

namespace Responders
{
  internal class ResultsPanel : PageBase
  {
    ButtonFlowPanel mainTable;
    Button sortBtn;
    Button catBtn;
    Button exportBtn;
    ButtonMenu sortSubMenu;
    ButtonMenu catSubMenu;
    ButtonMenu exportSubMenu;
    ActionToolbar multiLoader;
    acu resultTable;
    /// <summary>
    /// Holds the filter criteria sent to the query. resetFilters always rewrites the same six keys,
    /// so a new filter never inherits the previous one's values.
    /// </summary>
    Dictionary<string, object> tempData;
    /// <summary>
    /// Used by every load and by applySort. It starts as mha, the same key as the first sort menu
    /// entry.
    /// </summary>
    string sortOrder;
    ToolTip toolTip;

    public ResultsPanel(string text, Image image) : base(text, image)
    {
      tempData = new Dictionary<string, object>();
      // No controls are built here. createControl runs on the first EnsureLoaded.
      sortOrder = AppStrings.mha();
    }

    void createControl()
    {
      ToolbarActions actions = new ToolbarActions();
      // ToolbarActions holds the owner so its handlers can reach this page's private fields. The
      // pad set below is also used by ResizeLayout.
      actions.owner = this;

      lee = new Panel()
      {
        Width = 100,
        Height = 50
      };

      toolTip = new ToolTip()
      {
        IsBalloon = true
      };

      actions.pad = 8;
      Padding padding = new Padding(actions.pad);

      sortBtn = DialogFactory.evi(AppStrings.obo(), 100, 32, 0, 0, ButtonColors.jvh,
          TestCentre.Properties.Resources.sort);

      catBtn = DialogFactory.evi(AppStrings.oju(), 152, 32, 0, 0, null, TestCentre.Properties.Resources.group_objects);

      exportBtn = DialogFactory.evi(AppStrings.oee(), 100, 32, 0, 0, ButtonColors.jvg, TestCentre.Properties.Resources.export);

      sortSubMenu = new ButtonMenu();
      // Each of the six sort entries calls applySort through ToolbarActions with a different key.
      sortSubMenu.lbk(AppStrings.obq(), TestCentre.Properties.Resources.descending_sorting, actions.SelectGroupOne, Keys.None);
      sortSubMenu.lbk(AppStrings.mia(), TestCentre.Properties.Resources.descending_sorting, actions.SelectGroupTwo, Keys.None);
      sortSubMenu.lbk(AppStrings.ngl(), TestCentre.Properties.Resources.ascending_sorting, actions.SelectGroupThree, Keys.None);
      sortSubMenu.lbk(AppStrings.lzl(), TestCentre.Properties.Resources.ascending_sorting, actions.SelectGroupFour, Keys.None);
      sortSubMenu.lbk(AppStrings.ngm(), TestCentre.Properties.Resources.ascending_sorting, actions.SelectGroupFive, Keys.None);
      sortSubMenu.lbk(AppStrings.msb(), TestCentre.Properties.Resources.ascending_sorting, actions.SelectGroupSix, Keys.None);

      catSubMenu = new ButtonMenu();
      catSubMenu.lbk(AppStrings.nhu(), TestCentre.Properties.Resources.analyze, analyzeResults, Keys.None);
      catSubMenu.lbm();
      addSendMenu();

      exportSubMenu = new ButtonMenu();
      exportSubMenu.lbk(AppStrings.naj(), TestCentre.Properties.Resources.xls_export, actions.SelectModeOne, Keys.None);
      exportSubMenu.lbk(AppStrings.nak(), TestCentre.Properties.Resources.csv_export, actions.SelectModeTwo, Keys.None);
      exportSubMenu.lbk(AppStrings.ofd(), TestCentre.Properties.Resources.table, showTableView, Keys.None);
      exportSubMenu.lbk(AppStrings.omv(), TestCentre.Properties.Resources.pdf_export, exportPdf, Keys.None);
      exportSubMenu.lbk(AppStrings.omw(), TestCentre.Properties.Resources.pdf_export, exportPdfCertificates, Keys.None);

      multiLoader = new ActionToolbar();
      // Both Top and Left use padding.Top, which equals the uniform pad of 8.
      multiLoader.lcm().Top = padding.Top;
      multiLoader.lcm().Left = padding.Top;
      multiLoader.lcp().lbk(AppStrings.oky(), TestCentre.Properties.Resources.recent, showRecent, Keys.None);
      multiLoader.lcp().lbk(AppStrings.omx(), TestCentre.Properties.Resources.password, filterByReceipt, Keys.None);
      multiLoader.lcp().lbk(AppStrings.oez(), TestCentre.Properties.Resources.candidate, searchCandidate, Keys.None);
      multiLoader.lcp().lbk(AppStrings.ofa(), TestCentre.Properties.Resources.group, filterByGroup, Keys.None);
      multiLoader.lcp().lbk(AppStrings.omd(), TestCentre.Properties.Resources.batch, filterByBatch, Keys.None);
      LabelHelper.lbt(multiLoader.lcp(), null, AppStrings.obw(), applyPeriodFilter);
      multiLoader.lcp().lbk(AppStrings.obx(), TestCentre.Properties.Resources.custom_date, filterByCustomDate, Keys.None);

      multiLoader.lcm(exportBtn);
      multiLoader.lcm(catBtn);
      multiLoader.lcm(sortBtn);

      toolTip.SetToolTip(multiLoader.lcn(), AppStrings.omy());

      // Each button opens its menu aligned to the button's right edge, just below it (see the
      // Position* handlers).
      exportBtn.Click += new EventHandler(actions.PositionExportMenu);
      catBtn.Click += new EventHandler(actions.PositionAnalyzeMenu);
      sortBtn.Click += new EventHandler(actions.PositionSortMenu);

      lee.Controls.Add(multiLoader.lcm());

      resultTable = new acu();
      // The table sits 4 pixels below the toolbar. The 100 by 50 size is only a start;
      // ResizeLayout resizes it whenever lee resizes.
      mainTable = new ButtonFlowPanel()
      {
        Width = 100,
        Height = 50,
        Top = multiLoader.lcm().Bottom + 4,
        Left = padding.Top
      };
      mainTable.bry(FlowDirection.LeftToRight);
      mainTable.bry(10);
      mainTable.bry(resultTable);
      lee.Controls.Add(mainTable);
      lee.Resize += new EventHandler(actions.ResizeLayout);

      // Seeds tempData, including the lrw key. loadResults reads that key through the indexer, so
      // without this call it would throw KeyNotFoundException.
      resetFilters(AppStrings.omz());
    }

    void addSendMenu()
    {
      // These keys are the same strings onSendSelected compares, which is how each choice reaches
      // its send method.
      Dictionary<string, Image> images = new Dictionary<string, Image>();
      images[AppStrings.ofb()] = TestCentre.Properties.Resources.sms;
      images[AppStrings.mrr()] = TestCentre.Properties.Resources.send_email;
      images[AppStrings.msv()] = TestCentre.Properties.Resources.link;
      catSubMenu.lbk(AppStrings.ona(), TestCentre.Properties.Resources.send, images, onSendSelected);
    }

    public override void EnsureLoaded()
    {
      // The control is built only once. Every call still reloads the results.
      if (lee == null)
      {
        createControl();
      }
      RefreshView();
    }

    public void RefreshView()
    {
      loadResults(true);
    }

    void analyzeResults()
    {
      acp analysis = new acp(resultTable.kgz(), lee.FindForm());
      analysis.kfr();
    }

    void sendSms()
    {
      // Each send action creates a new wf with the owning form and passes it the rows currently in
      // the table.
      wf mb = new wf(lee.FindForm(), null);
      mb.hjq(resultTable.kgz());
    }

    void sendEmail()
    {
      wf mb = new wf(lee.FindForm(), null);
      mb.hjr(resultTable.kgz());
    }

    void sendLink()
    {
      wf mb = new wf(lee.FindForm(), null);
      mb.hjs(resultTable.kgz());
    }

    void exportToFile(string fileExtension)
    {
      string title = AppStrings.ofp();
      // With no rows, only a message is shown and no save dialog opens.
      if (resultTable.__nabfbd10daf8965c8860b3582() == 0)
      {
        DialogFactory.evi(AppStrings.ngg(), title, AppStrings.lmy(), null, null);
      }
      else
      {
        SaveFileDialog sfd = new SaveFileDialog();
        sfd.FileName = AppStrings.onb() + fileExtension;
        sfd.DefaultExt = fileExtension;
        sfd.Title = AppStrings.onc();
        DialogResult dr = sfd.ShowDialog();
        wt crtQry = new wt();
        // Only OK or Yes continue. Any other result leaves nothing written.
        if (dr == DialogResult.OK || dr == DialogResult.Yes)
        {
          // The path is rebuilt from the chosen folder and the name without its extension, plus
          // fileExtension. A typed name "report.txt" is therefore saved as "report" plus
          // fileExtension in the same folder.
          if (ExportService.hfu(Path.Combine(Path.GetDirectoryName(sfd.FileName), Path.GetFileNameWithoutExtension(sfd.FileName) + fileExtension), crtQry.hmi(resultTable.kgz()), AppStrings.onb()))
          {
            MessageService.les(title, AppStrings.nao(), null);
          }
          else
          {
            DialogFactory.evi(AppStrings.nap(), title, AppStrings.lmy(), null, null);
          }
        }
      }
    }

    void showTableView()
    {
      ColumnPickerHandlers picker = new ColumnPickerHandlers();
      string title = AppStrings.ofp();
      if (resultTable.__nabfbd10daf8965c8860b3582() == 0)
      {
        DialogFactory.evi(AppStrings.omm(), title, AppStrings.lmy(), null, null);
      }
      else
      {
        picker.grid = DialogFactory.evi(200, 400);
        wt crtQry = new wt();
        picker.rows = crtQry.hmi(resultTable.kgz());
        ListData fieldsList = new ListData();
        System.Collections.Generic.List<int> indices = new System.Collections.Generic.List<int>();

        picker.columns = new CheckedListBox()
        {
          Font = ButtonFonts.ira,
          HorizontalScrollbar = true,
          Height = 60,
          CheckOnClick = true,
          MultiColumn = true
        };

        picker.columns.Items.AddRange(fieldsList.ToArray());

        Dictionary<string, object> dic = null;

        // Column names come from the first row's keys only. If the converted rows are empty, the
        // picker lists no columns.
        if (picker.rows.Count > 0)
        {
          dic = picker.rows[0];
        }

        int ind = 0;
        if (dic != null)
        {
          foreach (string key in dic.Keys)
          {
            // The ngl key is never offered as a checkbox. OnColumnItemChecked always adds it back,
            // so that column stays visible in the grid.
            if (key.Equals(AppStrings.ngl(), StringComparison.OrdinalIgnoreCase))
            {
              continue;
            }
            fieldsList.Add(key);
            picker.columns.Items.Add(key, true);
            indices.Add(ind);
            ind = ind + 1;
          }
        }

        picker.grid.DataSource = ExportService.hfu(picker.rows);

        // Attached only after the items have been added. From then on, every check change rebuilds
        // the grid from rows.
        picker.columns.ItemCheck += new ItemCheckEventHandler(picker.OnColumnItemChecked);

        ModalForm modal = DialogFactory.evi(ModalSize.LARGE, ModalSize.LARGE);

        // The column picker takes 0.2 of the dialog height and the grid takes 0.8.
        modal.bpd(picker.columns, 1f, 0.2f, false, AppStrings.lmy());
        modal.bpd(picker.grid, 1f, 0.8f, true, AppStrings.lmy());

        modal.bpe(AppStrings.luw());
        modal.bpd(AppStrings.lmu(), null, new EventHandler(picker.OnColumnPickerApply), AppStrings.lmy(),
        AppStrings.lmy());
        modal.bpd(AppStrings.onb());
        modal.ShowDialog(lee.FindForm());
      }
    }

    void exportPdf()
    {
      ExportPrintState state = new ExportPrintState();
      state.title = AppStrings.ond();
      // A copy of the rows is taken, so the count reported later by the callback is the count sent
      // for export.
      state.results = new List<ResultTable>(resultTable.kgz());
      if (state.results.Count == 0)
      {
        DialogFactory.evi(AppStrings.omm(), state.title, AppStrings.lmy(), null, null);
        return;
      }
      // No form is passed. The callback reports how many results were sent.
      wf mb = new wf(null, new Action(state.ShowResultCount));
      mb.hju(state.results);
    }

    void exportPdfCertificates()
    {
      ExportPrintAltState state = new ExportPrintAltState();
      state.title = AppStrings.one();
      state.results = new List<ResultTable>(resultTable.kgz());
      if (state.results.Count == 0)
      {
        DialogFactory.evi(AppStrings.omm(), state.title, AppStrings.lmy(), null, null);
        return;
      }
      wf mb = new wf(null, new Action(state.ShowResultCountAlt));
      mb.hjt(state.results);
    }

    void loadResults(bool isInitial = true)
    {
      RefreshCallbackState state = new RefreshCallbackState();
      state.isInitial = isInitial;
      state.owner = this;
      // Requires the lrw key that resetFilters writes.
      state.caption = tempData[AppStrings.lrw()].ToString();
      multiLoader.lco().Text = state.caption;
      state.query = new wt();
      // The table is emptied before querying, so old rows do not stay on screen while the new ones
      // load.
      resultTable.__nabfbd10daf8965c8860b3582(new List<ResultTable>());
      state.loadingKey = AppStrings.lmy();
      // Only non-initial loads show a FilterService indicator. Its key is kept in the state so
      // OnRefreshCompleted can remove that exact entry.
      if (!state.isInitial)
      {
        state.loadingKey = FilterService.lfl().lfh(state.caption,
            TestCentre.Properties.Resources.filter_edit, ItemAlignment.Center, null);
      }
      state.query.hmi(tempData, new Action<LoadResult>(state.OnRefreshCompleted));
    }

    Dictionary<string, object> resetFilters(string caption = "")
    {
      // Every criterion is cleared: mil, mri and ngk go to lmy, and mrj and mrk go to 0. The same
      // dictionary is returned, not a copy.
      tempData[AppStrings.lrw()] = caption;
      tempData[AppStrings.mil()] = AppStrings.lmy();
      tempData[AppStrings.mri()] = AppStrings.lmy();
      tempData[AppStrings.ngk()] = AppStrings.lmy();
      tempData[AppStrings.mrj()] = 0;
      tempData[AppStrings.mrk()] = 0;
      return tempData;
    }

    void showRecent()
    {
      resetFilters(AppStrings.omz());
      loadResults(true);
    }

    void filterByReceipt()
    {
      FilterDialogState state = new FilterDialogState();
      state.owner = this;
      state.title = AppStrings.onf();
      state.modal = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
      // The choices offered are the keys of CandidateCache.fql.
      FieldDescriptor field = FieldDescriptor.dam(CandidateCache.fql.Keys.ToArray(), false, AppStrings.mrq(), false);
      state.modal.bpd(AppStrings.ngl(), 1f, AppStrings.lmy(), false,
          AppStrings.mil(), field);
      state.modal.bpd(state.title);
      state.modal.bpe(AppStrings.lrv());
      state.modal.bpd(AppStrings.ofh(), null, new EventHandler(state.OnFilterApplied), AppStrings.lmy(), AppStrings.lmy());
      state.modal.ShowDialog(lee.FindForm());
    }

    void searchCandidate()
    {
      CandidateSearchState state = new CandidateSearchState();
      state.owner = this;
      state.title = AppStrings.ong();
      state.modal = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
      // The text box comes from the new field through bmg. Candidate names from the cache feed its
      // auto-complete below.
      state.textBox = state.modal.bpd(AppStrings.ofg(), 1f, AppStrings.lmy(), false, AppStrings.lmy(), null).bmg();

      AutoCompleteStringCollection source =
          new AutoCompleteStringCollection();

      foreach (var item in CandidateCache.fql.Values)
      {
        source.Add(item.Name);
      }

      state.textBox.AutoCompleteMode =
          AutoCompleteMode.SuggestAppend;

      state.textBox.AutoCompleteSource =
          AutoCompleteSource.CustomSource;

      state.textBox.AutoCompleteCustomSource = source;

      state.modal.bpd(state.title);
      state.modal.bpe(AppStrings.lrv());
      state.modal.bpd(AppStrings.ofh(), null, new EventHandler(state.OnSearchTextChanged), AppStrings.lmy(), AppStrings.lmy());
      state.modal.ShowDialog(lee.FindForm());
    }

    void filterByGroup()
    {
      GroupFilterState state = new GroupFilterState();
      state.owner = this;
      string title = AppStrings.onh();
      ListData ls = ServiceLocator.hgi().exu(false);
      // With no groups, a message is shown and no dialog opens.
      if (ls.Count == 0)
      {
        DialogFactory.evi(AppStrings.oka(), title,
            AppStrings.lmy(), null, null);
        return;
      }
      state.modal = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
      // The first group is preselected.
      state.modal.bpd(AppStrings.msb(), ls, 1f,
          ls[0], false, AppStrings.mri(), null);
      state.modal.bpd(title);
      state.modal.bpe(AppStrings.lrv());
      state.modal.bpd(AppStrings.ofh(), null, new EventHandler(state.OnGroupChanged), AppStrings.lmy(),
          AppStrings.lmy());
      state.modal.ShowDialog(lee.FindForm());
    }

    void filterByBatch()
    {
      BatchFilterState state = new BatchFilterState();
      state.owner = this;
      state.title = AppStrings.oni();
      state.modal = DialogFactory.evi(ModalSize.SMALL, ModalSize.SMALL);
      state.modal.bpd(AppStrings.ngm(), 1f,
          AppStrings.lmy(), false, AppStrings.ngk(),
          FieldDescriptor.daq(AppStrings.ngm(), false));
      state.modal.bpd(state.title);
      state.modal.bpe(AppStrings.lrv());
      state.modal.bpd(AppStrings.ofh(), null, new EventHandler(state.OnBatchChanged), AppStrings.lmy(),
          AppStrings.lmy());
      state.modal.ShowDialog(lee.FindForm());
    }

    /// <summary>
    /// This is the only caller that passes false to loadResults, so only period filters show the
    /// loading indicator and the error dialog on failure.
    /// </summary>
    void applyPeriodFilter(string text, int startTime, int endTime)
    {
      resetFilters(text);
      tempData[AppStrings.mrj()] = startTime;
      tempData[AppStrings.mrk()] = endTime;
      loadResults(false);
    }

    void filterByCustomDate()
    {
      DateRangeState state = new DateRangeState();
      state.owner = this;
      state.modal = DialogFactory.evi(ModalSize.SMALL, ModalSize.LARGE);
      state.modal.bpd(AppStrings.ngl(), 1f,
          AppStrings.lmy(),
          false, AppStrings.mil(), null).blh(AppStrings.onj());
      // The group field is added only when groups exist. Unlike filterByGroup, no message is shown
      // otherwise.
      ListData ls = ServiceLocator.hgi().exu(false);
      if (ls.Count > 0)
      {
        state.modal.bpd(AppStrings.msb(), ls, 1f,
                ls[0], false, AppStrings.mri(), null);
      }
      state.modal.bpd(AppStrings.ngm(), 1f,
          AppStrings.lmy(), false, AppStrings.ngk(),
          FieldDescriptor.daq(AppStrings.ngm(), false));
      // OnDateRangeApplied reads pickers[0] as the start and pickers[1] as the end.
      state.pickers = DialogFactory.evi(state.modal);
      state.modal.bpd(AppStrings.obx());
      state.modal.bpe(AppStrings.lrv());
      state.modal.bpd(AppStrings.ofh(), null, new EventHandler(state.OnDateRangeApplied), AppStrings.lmy(),
          AppStrings.lmy());
      state.modal.ShowDialog(lee.FindForm());
    }

    void applySort(string order)
    {
      sortOrder = order;
      wt query = new wt();
      // Re-sorts the rows already shown rather than querying again.
      List<ResultTable> results = query.hmi(resultTable.kgz(), sortOrder);
      resultTable.__nabfbd10daf8965c8860b3582(results);
    }

    #region localization

    public override string GetCaption()
    {
      return AppStrings.obw();
    }

    #endregion

    /// <summary>
    /// Compares against the keys set in addSendMenu. Text that matches none of them does nothing.
    /// </summary>
    void onSendSelected(string text)
    {
      if (text.Equals(AppStrings.ofb()))
      {
        sendSms();
      }
      else if (text.Equals(AppStrings.mrr()))
      {
        sendEmail();
      }
      else if (text.Equals(AppStrings.msv()))
      {
        sendLink();
      }
    }

    private sealed class ToolbarActions
    {
      public ResultsPanel owner;
      public int pad;

      internal void SelectGroupOne()
      {
        // mha is also the initial sortOrder, so this entry restores the default order.
        owner.applySort(AppStrings.mha());
      }

      internal void SelectGroupTwo()
      {
        owner.applySort(AppStrings.mge());
      }

      internal void SelectGroupThree()
      {
        owner.applySort(AppStrings.mil());
      }

      internal void SelectGroupFour()
      {
        owner.applySort(AppStrings.mda());
      }

      internal void SelectGroupFive()
      {
        owner.applySort(AppStrings.ngk());
      }

      internal void SelectGroupSix()
      {
        owner.applySort(AppStrings.mri());
      }

      internal void SelectModeOne()
      {
        owner.exportToFile(AppStrings.mme());
      }

      internal void SelectModeTwo()
      {
        owner.exportToFile(AppStrings.mmd());
      }

      internal void PositionExportMenu(object sender, System.EventArgs e)
      {
        // The menu's x is the button width minus the menu width, which lines up their right edges.
        // Its y is the button height, just below the button. For example, a 100-wide button and a
        // 160-wide menu give x = -60.
        owner.exportSubMenu.lbk(owner.exportBtn, new Point(
            owner.exportBtn.Width - owner.exportSubMenu.lbl().Width,
                owner.exportBtn.Height));
      }

      internal void PositionAnalyzeMenu(object sender, System.EventArgs e)
      {
        owner.catSubMenu.lbk(owner.catBtn, new Point(owner.catBtn.Width - owner.catSubMenu.lbl().Width,
                owner.catBtn.Height));
      }

      internal void PositionSortMenu(object sender, System.EventArgs e)
      {
        owner.sortSubMenu.lbk(owner.sortBtn, new Point(
            owner.sortBtn.Width - owner.sortSubMenu.lbl().Width,
                owner.sortBtn.Height));
      }

      internal void ResizeLayout(object sender, System.EventArgs e)
      {
        // The table fills the rest of the width. With lee 800 wide, Left 8 and pad 8, the width is
        // 800 - 8 - 8 = 784. The height runs to the bottom of lee.
        owner.mainTable.Width = owner.lee.Width - owner.mainTable.Left - pad;
        owner.mainTable.Height = owner.lee.Height - owner.mainTable.Top;
        owner.multiLoader.lcm(owner.lee.Width);
      }
    }

    private sealed class ColumnPickerHandlers
    {
      public CheckedListBox columns;
      public List<Dictionary<string, object>> rows;
      public DataGridView grid;

      /// <summary>
      /// ItemCheck fires before the state changes, so CheckedIndices still holds the old state. For
      /// example, with A and B checked and B being unchecked, B is skipped and visible becomes
      /// {ngl, A}. Checking C instead adds it at the end.
      /// </summary>
      internal void OnColumnItemChecked(object sender, ItemCheckEventArgs e)
      {
        ListData visible = new ListData();
        visible.Add(AppStrings.ngl());
        foreach (int index in columns.CheckedIndices)
        {
          if (index == e.Index && e.CurrentValue == CheckState.Checked)
          {
            continue;
          }
          visible.Add(columns.Items[index].ToString());
        }
        if (e.CurrentValue == CheckState.Unchecked)
        {
          visible.Add(columns.Items[e.Index].ToString());
        }
        List<Dictionary<string, object>> filtered = new List<Dictionary<string, object>>();
        // New dictionaries are built with only the visible keys, and rows is left untouched, so a
        // column checked again later reappears.
        foreach (Dictionary<string, object> row in rows)
        {
          Dictionary<string, object> copy = new Dictionary<string, object>();
          foreach (string key in row.Keys)
          {
            if (visible.Contains(key))
            {
              copy[key] = row[key];
            }
          }
          filtered.Add(copy);
        }
        grid.DataSource = ExportService.hfu(filtered);
      }

      internal void OnColumnPickerApply(object sender, System.EventArgs e)
      {
        ExportService.hfu(grid, AppStrings.oxg(), AppStrings.lmy());
      }
    }

    private sealed class ExportPrintState
    {
      public string title;
      public List<ResultTable> results;

      internal void ShowResultCount()
      {
        MessageService.les(title, string.Format(AppStrings.oxh(), results.Count), null);
      }
    }

    private sealed class ExportPrintAltState
    {
      public string title;
      public List<ResultTable> results;

      internal void ShowResultCountAlt()
      {
        MessageService.les(title, string.Format(AppStrings.oxh(), results.Count), null);
      }
    }

    private sealed class RefreshCallbackState
    {
      public bool isInitial;
      public string loadingKey;
      public wt query;
      public ResultsPanel owner;
      public string caption;

      /// <summary>
      /// Any non-initial indicator is removed first, whatever the outcome. When fte() is true, the
      /// rows from ftg() are sorted by the current sortOrder, shown, and counted in the caption.
      /// Otherwise only non-initial loads show ftf() in a dialog.
      /// </summary>
      internal void OnRefreshCompleted(LoadResult result)
      {
        if (!isInitial)
        {
          FilterService.lfl().lfi(loadingKey);
        }
        if (result.fte())
        {
          List<ResultTable> results = (List<ResultTable>)result.ftg();
          results = query.hmi(results, owner.sortOrder);
          // The caption is built as caption, then owt, then the count formatted with mvu, then
          // ltf.
          owner.multiLoader.lco().Text = string.Concat(caption, AppStrings.owt(), results.Count.ToString(AppStrings.mvu()), AppStrings.ltf());
          owner.resultTable.__nabfbd10daf8965c8860b3582(results);
          return;
        }
        if (!isInitial)
        {
          DialogFactory.evi(result.ftf(), AppStrings.oxi(), AppStrings.lmy(), null, null);
        }
      }
    }

    private sealed class FilterDialogState
    {
      public ModalForm modal;
      public ResultsPanel owner;
      public string title;

      internal void OnFilterApplied(object sender, System.EventArgs e)
      {
        // If bqm() returns false, the handler stops and nothing is filtered or reloaded.
        if (!modal.bqm())
        {
          return;
        }
        modal.bpz();
        Data values = modal.bql();
        // resetFilters must run before the mil value is set, because resetFilters would clear it.
        owner.resetFilters(title);
        owner.tempData[AppStrings.mil()] = values[AppStrings.mil()];
        owner.loadResults(true);
      }
    }

    private sealed class CandidateSearchState
    {
      public TextBox textBox;
      public ModalForm modal;
      public string title;
      public ResultsPanel owner;

      internal void OnSearchTextChanged(object sender, System.EventArgs e)
      {
        // A blank or whitespace-only name does nothing.
        string name = textBox.Text.Trim();
        if (string.IsNullOrEmpty(name))
        {
          return;
        }
        ListData regNos = new ListData();
        foreach (var item in CandidateCache.fql.Values)
        {
          // Names must match exactly, ignoring case. Several candidates with the same name all
          // contribute their Regno, joined with lnu.
          if (name.Equals(item.Name, StringComparison.OrdinalIgnoreCase))
          {
            regNos.Add(item.Regno);
          }
        }
        if (regNos.Count == 0)
        {
          // When nothing matches, the filters stay unchanged and only a message is shown.
          modal.bph(false);
          modal.bpz();
          DialogFactory.evi(AppStrings.mzw(), title, AppStrings.lmy(), null, null);
          return;
        }
        modal.bpz();
        owner.resetFilters(title);
        owner.tempData[AppStrings.mil()] = string.Join(AppStrings.lnu(), regNos);
        owner.loadResults(true);
      }
    }

    private sealed class GroupFilterState
    {
      public ModalForm modal;
      public ResultsPanel owner;

      internal void OnGroupChanged(object sender, System.EventArgs e)
      {
        // An empty group choice does nothing.
        string group = modal.bql()[AppStrings.mri()];
        if (string.IsNullOrEmpty(group))
        {
          return;
        }
        modal.bpz();
        // The caption wraps the group name between oxj and owr.
        owner.resetFilters(string.Concat(AppStrings.oxj(), group, AppStrings.owr()));
        owner.tempData[AppStrings.mri()] = group;
        owner.loadResults(true);
      }
    }

    private sealed class BatchFilterState
    {
      public ModalForm modal;
      public ResultsPanel owner;
      public string title;

      internal void OnBatchChanged(object sender, System.EventArgs e)
      {
        if (!modal.bqm())
        {
          return;
        }
        modal.bpz();
        Data values = modal.bql();
        owner.resetFilters(title);
        owner.tempData[AppStrings.ngk()] = values[AppStrings.ngk()];
        owner.loadResults(true);
      }
    }

    private sealed class DateRangeState
    {
      public ModalForm modal;
      public DateTimePicker[] pickers;
      public ResultsPanel owner;

      internal void OnDateRangeApplied(object sender, System.EventArgs e)
      {
        modal.bpz();
        int startTime = (int)TimeUtil.aky(pickers[0].Value.ToFileTime());
        int endTime = (int)TimeUtil.aky(pickers[1].Value.ToFileTime());
        // The start is rounded down and the end up to whole days of 86400 seconds. For example,
        // 100000 gives a start of 86400, and as an end it gives 86400 + 86399 = 172799, the last
        // second of that day.
        startTime = startTime / 86400 * 86400;
        endTime = endTime / 86400 * 86400 + 86399;
        Data values = modal.bql();
        owner.resetFilters(AppStrings.oxa());
        // All dialog values are copied over the reset criteria. The times set afterwards win over
        // any mrj or mrk value the dialog returned.
        foreach (string key in values.Keys)
        {
          owner.tempData[key] = values[key];
        }
        owner.tempData[AppStrings.mrj()] = startTime;
        owner.tempData[AppStrings.mrk()] = endTime;
        owner.loadResults(true);
      }
    }
  }
}

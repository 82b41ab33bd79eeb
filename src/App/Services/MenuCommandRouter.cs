using System;
using System.Collections.Generic;
using Charting;
using Support;
using Svg.Elements;
using TestCentre;

namespace App.Services
{
    class MenuCommandRouter
    {
        /// <summary>
        /// Keys are matched after Dispatch normalises the name, so they must be stored in that
        /// normalised form.
        /// </summary>
        private static Dictionary<string, Action> TabButtonSwitchMap = new Dictionary<string, Action>()
        {
            [StringTable.pkl()] = () => ClientFileSaver.SaveClient(),
            [StringTable.pkm()] = () => ClientFileSaver.SaveAndroidClient(),
            [StringTable.pkn()] = () => ClientFileSaver.SaveContentEditor(),
            [StringTable.pko()] = () => ClientFileSaver.SaveBulkSmsApp(),
            [StringTable.pkp()] = () => ClientFileSaver.SaveMicrosoftDist(),
            [StringTable.pkq()] = () =>
            {
                TestScheduleEditor editor = new TestScheduleEditor(Form1.FormInstance, null);
                editor.ShowInfoDialog();
            },
            [StringTable.pkr()] = () => BackupManager.ShowBackupDialog(Form1.FormInstance),
            [StringTable.pks()] = () => BackupManager.ShowRestoreDialog(Form1.FormInstance),
            [StringTable.pkt()] = () => BackupManager.ShowClearDialog(Form1.FormInstance),
            [StringTable.pku()] = () =>
            {
                TestScheduleEditor editor = new TestScheduleEditor(Form1.FormInstance, null);
                editor.ShowNoticeDialog();
            },
            [StringTable.pkv()] = () => ControlFactory.ShowMessageDialog(StringTable.prl(), StringTable.prm(), 
                StringTable.oyb(),
                (modal) => ImageStore.RunAsync(() => Notifier.ShowNotification(StringTable.prm(), StringTable.qrx(), null)),
                Form1.FormInstance),
            [StringTable.pkw()] = () => BackupManager.ShowDeleteDialog(Form1.FormInstance),
            [StringTable.pkx()] = () =>
            {
                // This checks File.Exists on the folder path, which is false for a directory.
                if (!System.IO.File.Exists(AppConfig.PersonalFolder))
                {
                    ControlFactory.ShowMessageDialog(StringTable.qry(), StringTable.pym(), StringTable.GetString11(), null, null);
                    return;
                }
                System.Diagnostics.Process.Start(StringTable.qrz(), AppConfig.PersonalFolder);
            },
            [StringTable.pky()] = () =>
            {
                UpdateChecker checker = new UpdateChecker(Form1.FormInstance);
                checker.CheckForUpdates(false);
            }
        };

        public static bool Dispatch(string name)
        {
            // Lower-cases the name and replaces characters before the lookup; names that are not
            // found return false.
            name = name.ToLower().Replace(StringTable.GetString27(), StringTable.GetString11());
            if (TabButtonSwitchMap.ContainsKey(name))
            {
                TabButtonSwitchMap[name]?.Invoke();
                return true;
            }
            return false;
        }
    }
}

using Support;
using TestCentre;

namespace App.Services
{
    internal class PcRenamer
    {
        public const string RenameKey = "rename_pc";

        public static void RenameThisPc()
        {
            Common.RenamePC(StringTable.pkj());
        }

        public static void RenameOnCommand(string command)
        {
            // Only the exact command string, compared with case, triggers the rename.
            if (command == StringTable.pkk())
            {
                RenameThisPc();
            }
        }
    }
}

/*
 * Holds three boolean flags and a sync value at their defaults. PushNotification builds one from
 * an optional JSON string and calls Reset during Deliver.
 */
using Newtonsoft.Json;

namespace Charting
{
    class SyncFlags
    {
        private const string ActKey = "act";
        private const string SyncKey = "sync";
        private const string TovKey = "tov";

        private bool actFlag = false;
        private bool syncFlag = false;
        private bool tovFlag = false;

        private string syncValue = Support.StringTable.GetString11();

        public SyncFlags()
        {

        }

        public SyncFlags(string json)
        {

        }
        public void Reset()
        {

        }


    }

}

/*
 * Wraps one notification action parsed from a string map. It holds the action type, name, data, an
 * optional parameter and an optional info pair, tied to the owning NotifyTable and an id.
 * SendRequest passes the parameter and a payload to ServerApi, merges any returned info into both
 * the fields and the map, and saves the action through the table. BuildHash joins the table's hash
 * with the id.
 */
using System;
using System.Collections.Generic;
using TestCentre;
using ZenteVia;
using System.Windows.Forms;
using App.Services;

namespace Charting
{
    class NotifyItem
    {
        private const string TypeKey = "type";
        private const string NameKey = "name";

        private const string DataKey = "data";
        private const string ParameterKey = "parameter";

        private const string InfoTypeKey = "info_type";
        private const string InfoKey = "info";

        private NotifyTable table;

        private Dictionary<string, string> dataMap;

        private NotifyActionType actionType;
        private int id = 0;

        private string actionName = Support.StringTable.GetString11();

        public string ActionName()
        {
            return actionName;
        }

        private string data = Support.StringTable.GetString11();

        public string Data()
        {
            return data;
        }

        private string parameterValue = Support.StringTable.GetString11();

        public string ParameterValue()
        {
            return parameterValue;
        }

        private string infoType = Support.StringTable.GetString11();

        public string InfoType()
        {
            return infoType;
        }

        private string info = Support.StringTable.GetString11();

        public string Info()
        {
            return info;
        }

        private string response = Support.StringTable.GetString11();

        /// <summary>
        /// The id, table and map are set first, so they survive a failure in later parsing. A
        /// missing type, name or data key, or an unknown type name, throws and is swallowed,
        /// leaving the later fields at their StringTable defaults.
        /// </summary>
        public NotifyItem(int itemId, NotifyTable notifyTable, Dictionary<string, string> map)
        {
            try
            {
                id = itemId;
                table = notifyTable;
                dataMap = map;
                // Type names match NotifyActionType members case-insensitively.
                actionType = (NotifyActionType)Enum.Parse(typeof(NotifyActionType), map[Support.StringTable.osh()], true);
                actionName = map[Support.StringTable.nur()];
                // Data and the info type pass through ServerSetup.ApplyCentreTokens, while the
                // name, parameter and info are kept as given.
                data = ServerSetup.ApplyCentreTokens(map[Support.StringTable.oig()]);

                if (map.ContainsKey(Support.StringTable.ova()))
                    parameterValue = map[Support.StringTable.ova()];

                if (map.ContainsKey(Support.StringTable.ovb()))
                {
                    infoType = ServerSetup.ApplyCentreTokens(map[Support.StringTable.ovb()]);
                    // Info is read only when an info type is present, and in that case its key is
                    // required.
                    info = map[Support.StringTable.ovc()];
                }
            }
            catch (Exception)
            {

            }
        }

        public int Id()
        {
            return id;
        }

        public NotifyActionType ActionType()
        {
            return actionType;
        }

        /// <summary>
        /// Check whether action type is not NONE
        /// </summary>
        /// <returns></returns>
        public bool HasAction()
        {
            return !actionType.Equals(NotifyActionType.NONE);
        }

        public bool HasInfoType()
        {
            return !string.IsNullOrEmpty(infoType);
        }

        public bool HasParameter()
        {
            return !string.IsNullOrEmpty(parameterValue);
        }

        public void SendRequest(string payload, Action onDone)
        {
            ServerApi api = new ServerApi();


            // Inside the callback, onDone is invoked after either the success branch or the
            // failure branch.
            api.ReceiveRaw(parameterValue, payload, result =>
            {
                if (!result.IsSuccess())
                {
                    // On failure only the message is kept; the fields, the map and the table stay
                    // untouched.
                    response = result.GetMessageText();
                }
                else
                {
                    response = Support.StringTable.GetString11();

                    // Values from the result's data object overwrite the info fields, but only for
                    // the keys that object contains.
                    if (result.HasKey(Support.StringTable.oig()))
                    {
                        var temp_item = new Dictionary<string, string>();
                        temp_item = result.GetValue<Dictionary<string, string>>(Support.StringTable.oig());

                        if (temp_item.ContainsKey(Support.StringTable.ovb()))
                            this.infoType = ServerSetup.ApplyCentreTokens(temp_item[Support.StringTable.ovb()]);

                        if (temp_item.ContainsKey(Support.StringTable.ovc()))
                            this.info = temp_item[Support.StringTable.ovc()];
                    }

                    // If neither the constructor nor the result supplied an info type, the
                    // StringTable fallback pair is used.
                    if (string.IsNullOrEmpty(infoType))
                    {
                        this.infoType = Support.StringTable.GetString53();
                        this.info = Support.StringTable.nxl();
                    }

                    // The map is the one passed to the constructor, so these writes also reach its
                    // owner and DataMap before SaveAction receives this item.
                    dataMap[Support.StringTable.ovb()] = this.infoType;
                    dataMap[Support.StringTable.ovc()] = this.info;

                    table.SaveAction(this);
                }

                onDone.Invoke();
            });
        }

        public string Response()
        {
            // Holds the last failure message, or the StringTable default after a success.
            return response;
        }

        public Dictionary<string, string> DataMap()
        {
            return dataMap;
        }

        public string BuildHash()
        {
            // Example: a table hash of abc and an id of 3 give the ovd() text, then abc, then the
            // ove() text, then 3.
            return Support.StringTable.ovd() + table.Hash + Support.StringTable.ove() + id.ToString();
        }
    }
}

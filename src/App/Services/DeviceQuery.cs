using System;
using System.Collections.Generic;
using Support;
using TestCentre;

namespace App.Services
{
    /// <summary>
    /// Filters and sorts the devices that DeviceRepository indexed on its last refresh, for the
    /// Devices page. The filter keys are the ones ManageView.ResetFilter sets.
    /// </summary>
    internal class DeviceQuery
    {
        public List<DeviceTable> FilterDevices(Dictionary<string, object> filters)
        {
            int connected = ChoiceIndex(filters[StringTable.ConnectedKey()], StringTable.DisconnectedChoice(), StringTable.ConnectedCaption());
            int testing = ChoiceIndex(filters[StringTable.TestingKey()], StringTable.IdleChoice(), StringTable.TestingCaption());
            string search = filters[StringTable.SearchKey()].ToString().Trim();
            int start = Convert.ToInt32(filters[StringTable.StartTimeKey()]);
            int end = Convert.ToInt32(filters[StringTable.EndTimeKey()]);

            var result = new List<DeviceTable>();
            foreach (DeviceTable device in DeviceRepository.DevicesByCode.Values)
            {
                if (connected < 2 && device.IsConnected() != (connected == 1))
                    continue;
                if (testing < 2 && device.IsTestOngoing() != (testing == 1))
                    continue;
                if (search.Length > 0 && !Matches(device, search))
                    continue;
                // An end of zero means no date range; otherwise both bounds are inclusive and
                // apply to the device's last call.
                if (end > 0 && (device.UpdateDate < start || device.UpdateDate > end))
                    continue;
                result.Add(device);
            }
            return result;
        }

        /// <summary>
        /// Returns a sorted copy. A key that matches no branch leaves the order unspecified, since
        /// List.Sort is not stable.
        /// </summary>
        public List<DeviceTable> SortDevices(List<DeviceTable> devices, string sortKey)
        {
            var result = new List<DeviceTable>(devices);
            result.Sort((a, b) => {
                if (sortKey == StringTable.DefaultSortKey())
                    return b.UpdateDate.CompareTo(a.UpdateDate);
                if (sortKey == StringTable.StatusSortKey())
                    return Rank(b).CompareTo(Rank(a));
                if (sortKey == StringTable.NameSortKey())
                    return a.Name.CompareTo(b.Name);
                if (sortKey == StringTable.DateSortKey())
                    return a.EntryDate.CompareTo(b.EntryDate);
                return 0;
            });
            return result;
        }

        /// <summary>
        /// The menu stores 0 (no), 1 (yes) or 2 (any); the custom range dialog stores the text of
        /// its choice, listed in that same order. Any other text counts as any.
        /// </summary>
        static int ChoiceIndex(object value, params string[] choices)
        {
            if (value is int)
                return (int)value;
            int index = Array.IndexOf(choices, value.ToString());
            return index < 0 ? 2 : index;
        }

        static bool Matches(DeviceTable device, string search)
        {
            foreach (string field in new[] { device.Name, device.Code, device.SeatNumber, device.Ip, device.LastRegno })
            {
                if (field != null && field.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Testing devices first, then the other connected ones, then the disconnected ones.
        /// </summary>
        static int Rank(DeviceTable device)
        {
            return device.IsTestOngoing() ? 2 : device.IsConnected() ? 1 : 0;
        }
    }
}

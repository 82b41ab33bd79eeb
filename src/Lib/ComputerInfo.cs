/*
 * Reads hardware and OS identification strings through WMI (System.Management) and cleans some of
 * them into shorter forms. Most getters go through the two Fetcher overloads, which walk the
 * instances of a WMI class and return the property text of the first instance that yields some.
 * FetchDiskDrive and DiskDrive query the disks themselves; DiskDrive follows the system drive
 * through the logical-disk, partition and physical-disk associations. Errors while reading
 * properties are swallowed and give empty strings. AllInfo2 collects several of these values under
 * the short keys in ComputerInfoParameter.
 */
namespace Lib
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Text.RegularExpressions;

    public class ComputerInfo
    {
        /// <summary>
        /// Walks the instances in enumeration order and stops at the first one whose property turns
        /// into non-empty text. A missing or null property throws inside the try, and that instance
        /// is skipped. The result is empty when no instance has a value.
        /// </summary>
        public static string Fetcher(string wmiClass, string wmiProperty)
        {
            string cell = string.Empty;

            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection mci = mc.GetInstances();

            foreach (ManagementBaseObject mo in mci)
            {
                try
                {
                    cell = mo[wmiProperty].ToString();
                }
                catch { }

                if (cell.Length > 0)
                {
                    break;
                }
            }

            mc.Dispose();
            mci.Dispose();

            return cell;
        }

        /// <summary>
        /// Joins the listed properties of one instance with the separator between them, so values
        /// "x" and "y" with separator " " give "x y". If a property throws, whatever that instance
        /// has already appended is returned as is. Only an instance that adds nothing lets the loop
        /// try the next one.
        /// </summary>
        public static string Fetcher(string wmiClass, string[] wmiProperty, string separator = "")
        {
            string cell = string.Empty;

            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection mci = mc.GetInstances();

            foreach (ManagementBaseObject mo in mci)
            {
                try
                {
                    foreach (string property in wmiProperty)
                    {
                        if (cell.Length > 0)
                        {
                            cell += separator;
                        }

                        cell += mo[property].ToString();
                    }

                    break;
                }
                catch { }

                if (cell.Length > 0)
                {
                    break;
                }
            }

            mc.Dispose();
            mci.Dispose();

            return cell;
        }

        /// <summary>
        /// Picks the first disk whose upper-cased InterfaceType is IDE or SCSI and returns its
        /// SerialNumber followed directly by its Model, with no separator; when no such disk exists
        /// the result is empty.
        /// </summary>
        public static string FetchDiskDrive()
        {
            string wmiClass = ComputerInfoParameter.Win32_DiskDrive;
            string[] wmiProperty = new string[]{ ComputerInfoParameter.SerialNumber, ComputerInfoParameter.Model };
            string result = string.Empty;

            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection mcInstance = mc.GetInstances();
            ManagementBaseObject selectedMo = null;

            foreach (ManagementBaseObject mo in mcInstance)
            {
                try
                {
                    string interfaceType = mo[ComputerInfoParameter.InterfaceType].ToString().ToUpper();

                    if (interfaceType.Equals(ComputerInfoParameter.IDE_INTERFACE_TYPE) ||
                        interfaceType.Equals(ComputerInfoParameter.SCSI_INTERFACE_TYPE))
                    {
                        selectedMo = mo;
                        break;
                    }
                }
                catch { }
            }

            if (selectedMo == null)
            {
                return result;
            }

            try
            {
                foreach (string property in wmiProperty)
                {
                    // A missing property stops this loop but keeps the text already appended.
                    result += selectedMo[property].ToString();
                }
            }
            catch { }

            mc.Dispose();
            mcInstance.Dispose();

            return result;
        }

        public static string MotherBoard()
        {
            return Fetcher(ComputerInfoParameter.Win32_BaseBoard, ComputerInfoParameter.SerialNumber);
        }

        public static string Bios()
        {
            return Fetcher(
                ComputerInfoParameter.Win32_BIOS,
                new[] { ComputerInfoParameter.SerialNumber, ComputerInfoParameter.SMBIOSBIOSVersion },
                string.Empty);
        }

        public static string ProcessorId()
        {
            return Fetcher(ComputerInfoParameter.Win32_Processor, ComputerInfoParameter.ProcessorId);
        }

        public static string ProcessorFull()
        {
            return Fetcher(
                ComputerInfoParameter.Win32_Processor,
                new[] { ComputerInfoParameter.Name, ComputerInfoParameter.ProcessorId },
                string.Empty);
        }

        public static string DiskDriveOld()
        {
            return Fetcher(ComputerInfoParameter.Win32_DiskDrive, ComputerInfoParameter.SerialNumber).Trim();
        }

        /// <summary>
        /// Starts from the SystemDrive environment variable and maps the logical disk to its
        /// partition through Win32_LogicalDiskToPartition, then the partition to its physical disk
        /// through Win32_DiskDriveToDiskPartition. It returns the trimmed serial of the first
        /// physical disk found. A WMI error, no match or a null serial all give an empty string.
        /// </summary>
        public static string DiskDrive()
        {
            string drive = Environment.GetEnvironmentVariable("SystemDrive");
            string serialNumber = string.Empty;

            try
            {
                // Query drive info from OS
                ManagementObjectSearcher osqs = new ManagementObjectSearcher(@"SELECT * FROM Win32_LogicalDiskToPartition WHERE Dependent = 'Win32_LogicalDisk.DeviceID=""" + drive + @"""'");

                foreach (var drives in osqs.Get())
                {
                    // Antecedent is the partition side of the association and is put into the next
                    // query.
                    string physDriveDeviceID = drives["Antecedent"].ToString();

                    // Query partition info from OS
                    ManagementObjectSearcher osps = new ManagementObjectSearcher(@"SELECT * FROM Win32_DiskDriveToDiskPartition WHERE Dependent = 'Win32_DiskPartition.DeviceID=""" + physDriveDeviceID + @"""'");

                    foreach (ManagementObject pdqs in osps.Get())
                    {
                        // Here Antecedent is the physical-disk side, which is used to look up the
                        // Win32_DiskDrive instance.
                        string partition = pdqs["Antecedent"]?.ToString();

                        // Query hardware info from OS
                        ManagementObjectSearcher hsqs = new ManagementObjectSearcher(@"SELECT * FROM Win32_DiskDrive WHERE DeviceID = '" + partition + @"'");

                        foreach (ManagementObject hardDrive in hsqs.Get())
                        {
                            serialNumber = hardDrive[ComputerInfoParameter.SerialNumber]?.ToString();

                            // return serial number
                            return (string.IsNullOrEmpty(serialNumber)) ? string.Empty : serialNumber.Trim();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return serialNumber;
        }

        public static string MacAddress()
        {
            return Fetcher(ComputerInfoParameter.Win32_NetworkAdapterConfiguration, ComputerInfoParameter.MacAddress);
        }

        public static string OSVersion()
        {
            return Fetcher(
                ComputerInfoParameter.Win32_OperatingSystem,
                new[] { ComputerInfoParameter.Caption, ComputerInfoParameter.OSArchitecture },
                " ");
        }

        public static string SystemUuid()
        {
            return Fetcher(ComputerInfoParameter.Win32_ComputerSystemProduct, ComputerInfoParameter.UUID);
        }

        public static string VideoController()
        {
            return Fetcher(ComputerInfoParameter.Win32_VideoController, new[] { ComputerInfoParameter.Name }, string.Empty);
        }

        public static string USBController()
        {
            return Fetcher(ComputerInfoParameter.Win32_USBController, new string[] { ComputerInfoParameter.Name }, string.Empty);
        }

        public static string SoundDevice()
        {
            return Fetcher(ComputerInfoParameter.Win32_SoundDevice, new string[] { ComputerInfoParameter.Name }, string.Empty);
        }

        public static string Battery()
        {
            return Fetcher(ComputerInfoParameter.Win32_Battery, new string[] { ComputerInfoParameter.Name }, string.Empty);
        }

        public static string AddressWidth()
        {
            return Fetcher(ComputerInfoParameter.Win32_Processor, ComputerInfoParameter.AddressWidth);
        }


        public static String CleanBios()
        {
            string biosStr = Bios();

            if (String.IsNullOrEmpty(biosStr))
            {
                biosStr = String.Empty;
            }
            else
            {
                // The match starts at the first letter and runs through the last digit that still
                // allows a match, then takes any letters, digits, parentheses, colons, dots and
                // spaces after it. For example, "  abc 1.0!" gives "abc 1.0", which is then
                // upper-cased to "ABC 1.0". Without a match, the whole string is upper-cased.
                Match regexMatch = Regex.Match(biosStr, @"[a-z]{1,}.{0,}[0-9]{1,}[a-z0-9():. ]{0,}", RegexOptions.IgnoreCase);

                if (regexMatch.Success)
                {
                    biosStr = regexMatch.Value;
                }
            }

            return biosStr.ToUpper();
        }

        public static string CleanProcessor()
        {
            var processorFull = ProcessorFull();

            if (String.IsNullOrEmpty(processorFull))
            {
                return String.Empty;
            }
            else
            {
                processorFull = processorFull.Trim();

                // A trimmed value shorter than 21 characters is returned whole; a longer one drops
                // its last 17 characters, so a 40-character value keeps its first 23.
                if (processorFull.Length < 21)
                {
                    return processorFull;
                }
                else
                {
                    int stringLength = processorFull.Length;
                    return processorFull.Substring(0, stringLength - 17);
                }
            }
        }

        public static String CleanDiskDrive()
        {
            string diskDriveStr = DiskDrive();

            if (String.IsNullOrEmpty(diskDriveStr))
            {
                return String.Empty;
            }
            else
            {
                // Only a serial that starts with IDE or SCSI, after trimming and upper-casing, is
                // reshaped. The regex takes the token after the last whitespace and strips leading
                // letters and dashes, and if a dash remains the second dash-separated part is
                // kept. For example, "IDE WD-ABC-123" captures "ABC-123" and ends as "123". Any
                // other serial is returned unchanged.
                if (diskDriveStr.Trim().ToUpper().StartsWith(ComputerInfoParameter.IDE_INTERFACE_TYPE))
                {
                    Match regexMatch = Regex.Match(
                        diskDriveStr,
                        @"^.*[\s]+[a-z]{0,}-{0,}([a-z0-9-]{1,})[a-z0-9:._\s]{0,}$",
                        RegexOptions.IgnoreCase);
                    
                    if (regexMatch.Success)
                    {
                        diskDriveStr = regexMatch.Groups[1].Value;

                        if (diskDriveStr.Contains("-"))
                        {
                            var diskDriveCleanList = diskDriveStr.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

                            if (diskDriveCleanList.Length > 1)
                            {
                                diskDriveStr = diskDriveCleanList[1];
                            }
                        }
                    }
                }
                else if (diskDriveStr.Trim().ToUpper().StartsWith(ComputerInfoParameter.SCSI_INTERFACE_TYPE))
                {
                    // This is the same extraction as the IDE branch, applied to a serial that
                    // starts with SCSI.
                    Match regexMatch = Regex.Match(
                        diskDriveStr,
                        @"^.*[\s]+[a-z]{0,}-{0,}([a-z0-9-]{1,})[a-z0-9:._\s]{0,}$",
                        RegexOptions.IgnoreCase);

                    if (regexMatch.Success)
                    {
                        diskDriveStr = regexMatch.Groups[1].Value;

                        if (diskDriveStr.Contains("-"))
                        {
                            var diskDriveCleanList = diskDriveStr.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

                            if (diskDriveCleanList.Length > 1)
                            {
                                diskDriveStr = diskDriveCleanList[1];
                            }
                        }
                    }
                }

                return diskDriveStr;
            }
        }
        
        /// <summary>
        /// Each call runs all eight lookups again and stores the raw values, not the Clean
        /// variants.
        /// </summary>
        public static Dictionary<string, string> AllInfo2()
        {
            Dictionary<string, string> info = new Dictionary<string, string>
            {
                { ComputerInfoParameter.MOTHERBOARD_KEY, ComputerInfo.MotherBoard() },
                { ComputerInfoParameter.BIOS_KEY, ComputerInfo.Bios() },
                { ComputerInfoParameter.CPU_KEY, ComputerInfo.ProcessorFull() },
                { ComputerInfoParameter.HARD_DISK_KEY, ComputerInfo.DiskDrive() },
                { ComputerInfoParameter.VIDEO_CONTROLLER_KEY, ComputerInfo.VideoController() },
                { ComputerInfoParameter.USB_KEY, ComputerInfo.USBController() },
                { ComputerInfoParameter.SOUND_KEY, ComputerInfo.SoundDevice() },
                { ComputerInfoParameter.ADDRESS_WIDTH_KEY, ComputerInfo.AddressWidth() },
            };

            return info;
        }
    }
}

/*
 * Names the WMI classes and properties that ComputerInfo queries, the short keys AllInfo2 reports
 * under, and the interface-type strings that disk selection compares against. The WMI names go
 * straight into ManagementClass, queries and property indexers, so they must match the WMI
 * spelling exactly.
 */
namespace Lib
{
    public class ComputerInfoParameter
    {
        // ManagementClass
        public const string Win32_Processor = "Win32_Processor";
        public const string Win32_BaseBoard = "Win32_BaseBoard";
        public const string Win32_VideoController = "Win32_VideoController";
        public const string Win32_DiskDrive = "Win32_DiskDrive";
        public const string Win32_BIOS = "Win32_BIOS";
        public const string Win32_USBController = "Win32_USBController";
        public const string Win32_SoundDevice = "Win32_SoundDevice";
        public const string Win32_Battery = "Win32_Battery";
        public const string Win32_NetworkAdapterConfiguration = "Win32_NetworkAdapterConfiguration";
        public const string Win32_OperatingSystem = "Win32_OperatingSystem";
        public const string Win32_PhysicalMedia = "Win32_PhysicalMedia";
        public const string Win32_ComputerSystemProduct = "Win32_ComputerSystemProduct";

        // SelectQuery
        public const string ProcessorId = "ProcessorId";
        public const string Name = "Name";
        public const string Manufacturer = "Manufacturer";
        public const string MaxClockSpeed = "MaxClockSpeed";
        public const string SMBIOSBIOSVersion = "SMBIOSBIOSVersion";
        public const string IdentificationCode = "IdentificationCode";
        public const string SerialNumber = "SerialNumber";
        public const string Model = "Model";
        public const string DriverVersion = "DriverVersion";
        public const string Signature = "Signature";
        public const string TotalHeads = "TotalHeads";
        public const string DeviceID = "DeviceID";
        public const string PNPDeviceID = "PNPDeviceID";
        public const string AddressWidth = "AddressWidth";

        /// <summary>
        /// InterfaceType selects disks in FetchDiskDrive; the others feed MacAddress, OSVersion and
        /// SystemUuid.
        /// </summary>
        public const string InterfaceType = "InterfaceType";
        public const string MacAddress = "MacAddress";
        public const string Caption = "Caption";
        public const string OSArchitecture = "OSArchitecture";
        public const string UUID = "UUID";

        /// <summary>
        /// Dictionary keys used by AllInfo2; changing one changes the key that readers of that
        /// dictionary must look up.
        /// </summary>
        public const string BIOS_KEY = "bios";
        public const string CPU_KEY = "cpu";
        public const string HARD_DISK_KEY = "hd";
        public const string VIDEO_CONTROLLER_KEY = "vc";
        public const string MOTHERBOARD_KEY = "mb";
        public const string SOUND_KEY = "sound";
        public const string BATTERY_KEY = "battery";
        public const string USB_KEY = "usb";
        public const string ADDRESS_WIDTH_KEY = "aw";
        /// <summary>
        /// Compared with upper-cased InterfaceType values in FetchDiskDrive and with the start of
        /// the trimmed, upper-cased serial in CleanDiskDrive, so these must stay upper case.
        /// </summary>
        public const string IDE_INTERFACE_TYPE = "IDE";
        public const string SCSI_INTERFACE_TYPE = "SCSI";
    }
}

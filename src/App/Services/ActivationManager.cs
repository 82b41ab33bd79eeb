/*
 * Derives a 12-character activation key from this machine's hardware and checks it against a key
 * kept encrypted in a license file. LoadLicenseState joins WMI readings of disk, baseboard and
 * processor, hashes them together with the product, release and edition codes, and passes the hash
 * through EncodeKey twice to fill KeyPrefix and then ExpectedKey. IsLicenseValid recomputes both
 * values and compares ExpectedKey with the decrypted file. ActivateWithKey compares a typed key
 * with ExpectedKey and, on a match, writes and encrypts the file. The WMI class and property
 * names, the codes, the alphabet, the suffix and the file path are public static fields that this
 * code only reads.
 */
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Alerts;
using Support;

namespace App.Services
{
    internal class ActivationManager
    {
        public static string KeyPrefix;
        /// <summary>
        /// Filled by LoadLicenseState. ActivateWithKey reads it without recomputing it, so
        /// LoadLicenseState must run first, directly or through IsLicenseValid, or no typed key can
        /// match.
        /// </summary>
        public static string ExpectedKey;
        public static string KeyAlphabet;
        public static bool ValidationFlag;
        public static string ProductCode;
        public static string ReleaseCode;
        public static string EditionCode;
        public static string KeySuffix;
        public static string BaseboardClass;
        public static string BaseboardSerialProperty;
        public static string BaseboardProductProperty;
        public static string BaseboardVendorProperty;
        public static string BaseboardVersionProperty;
        public static string BaseboardTagProperty;
        public static string DiskModelProperty;
        public static string DiskSerialProperty;
        public static string DiskInterfaceProperty;
        public static string ProcessorClass;
        public static string ProcessorIdProperty;
        public static string NetworkClass;
        public static string MacAddressProperty;
        public static string MemoryClass;
        public static string MemorySerialProperty;
        public static string MemoryPartProperty;
        public static string DiskClass;
        public static string LicenseFilePath;

        public static string DefaultText = StringTable.GetString11();
        public static string FallbackText = StringTable.GetString11();

        /// <summary>
        /// Used to left-pad each binary index to bitWidth digits in EncodeKey.
        /// </summary>
        private static char PadChar = Convert.ToChar(StringTable.GetString51());
        /// <summary>
        /// This is both the length of every generated key and the trimmed length that
        /// ActivateWithKey requires of a typed key.
        /// </summary>
        private static int KeyLength = 12;
        /// <summary>
        /// This is how many copies of the bit string EncodeKey joins before shuffling.
        /// </summary>
        private static int RepeatCount = 2;
        /// <summary>
        /// The hash is cut to at most this many characters before it is encoded.
        /// </summary>
        private static int HashLength = 100;

        /// <summary>
        /// Returns the named property from the first instance of the WMI class whose value can be
        /// read and turned into text. If an instance's property is null, ToString throws, the empty
        /// catch swallows it, and the loop moves on to the next instance. When no instance is
        /// readable, the GetString11 sentinel is returned, and callers test for it.
        /// </summary>
        public static string QueryWmiValue(string className, string propertyName)
        {
            string value = StringTable.GetString11();
            var managementClass = new ManagementClass(className);
            foreach (ManagementBaseObject instance in managementClass.GetInstances())
            {
                if (value == StringTable.GetString11())
                {
                    try
                    {
                        value = instance[propertyName].ToString();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Tries the serial first, then the product. Only when both are missing does it use the
        /// vendor, or the version if the vendor is missing too, and it always appends the tag in
        /// that last case.
        /// </summary>
        public static string ReadBaseboardSignature()
        {
            string signature = QueryWmiValue(BaseboardClass, BaseboardSerialProperty);
            if (signature != StringTable.GetString11())
            {
                return signature;
            }
            signature = QueryWmiValue(BaseboardClass, BaseboardProductProperty);
            if (signature != StringTable.GetString11())
            {
                return signature;
            }
            signature = QueryWmiValue(BaseboardClass, BaseboardVendorProperty);
            if (signature == StringTable.GetString11())
            {
                signature = QueryWmiValue(BaseboardClass, BaseboardVersionProperty);
            }
            signature += QueryWmiValue(BaseboardClass, BaseboardTagProperty);
            return signature;
        }

        public static string ReadDiskSignature()
        {
            return QueryWmiValue(DiskClass, DiskModelProperty)
                + QueryWmiValue(DiskClass, DiskSerialProperty)
                + QueryWmiValue(DiskClass, DiskInterfaceProperty);
        }

        private static string ReadProcessorSignature()
        {
            return QueryWmiValue(ProcessorClass, ProcessorIdProperty)
                + QueryWmiValue(ProcessorClass, BaseboardVersionProperty)
                + QueryWmiValue(ProcessorClass, BaseboardVendorProperty)
                + QueryWmiValue(ProcessorClass, DiskInterfaceProperty);
        }

        public static bool IsLicenseValid()
        {
            LoadLicenseState();
            return ExpectedKey == CryptoHelper.DecryptFromSource(LicenseFilePath, StringTable.GetString11(), null);
        }

        public static bool ActivateWithKey(string key)
        {
            // A key with surrounding spaces still passes this length test, because it is trimmed
            // here. It then fails the exact comparison below.
            if (key.Trim().Length != KeyLength || key.Length == 0)
            {
                return false;
            }
            if (key == ExpectedKey)
            {
                // The key is first written as plain text and then encrypted in place.
                // IsLicenseValid later decrypts the file and expects to get ExpectedKey back.
                File.WriteAllText(LicenseFilePath, ExpectedKey);
                CryptoHelper.EncryptFileInPlace(LicenseFilePath, StringTable.GetString11(), null);
                return true;
            }
            return false;
        }

        public static void LoadLicenseState()
        {
            try
            {
                // Any exception from the WMI queries or the hashing lands in the catch below,
                // which ends the thread without setting either key.
                string hardware = ReadDiskSignature() + ReadBaseboardSignature() + ReadProcessorSignature();
                if (hardware.Length == 0)
                {
                    Application.Exit();
                }
                // Every occurrence of the GetString27 text is removed from the hash. The result is
                // then cut to HashLength, and Math.Min lets a shorter hash be used whole.
                string hash = CryptoHelper.HashInterleaved(ProductCode + ReleaseCode + EditionCode + hardware)
                    .Replace(StringTable.GetString27(), StringTable.GetString11());
                int length = hash.Length;
                KeyPrefix = EncodeKey(hash.Substring(0, Math.Min(length, HashLength)).ToUpper());
                // The prefix depends only on the hardware and the codes. KeySuffix is added before
                // the second encoding, so changing the suffix changes every expected key.
                ExpectedKey = EncodeKey(KeyPrefix + KeySuffix);
            }
            catch (Exception)
            {
                Application.ExitThread();
            }
        }

        public static string EncodeKey(string input)
        {
            string result = StringTable.GetString11();
            if (input.Length == 0)
            {
                return result;
            }
            int alphabetLength = KeyAlphabet.Length;
            // Each character becomes a group of as many bits as the alphabet length has binary
            // digits. With a 36-character alphabet, 36 is 100100 in binary, so the groups are 6
            // bits wide.
            int bitWidth = Convert.ToString(alphabetLength, 2).Length;

            string bits = StringTable.GetString11();
            for (int i = 0; i < input.Length; i++)
            {
                // A character that is not in the alphabet takes the last alphabet index instead of
                // failing.
                int index = KeyAlphabet.IndexOf(input[i]);
                if (index < 0)
                {
                    index = alphabetLength - 1;
                }
                bits += StringExtensions.ShuffleCharacters(Convert.ToString(index, 2).PadLeft(bitWidth, PadChar));
            }

            string repeated = StringTable.GetString11();
            // The joined string is input length times bitWidth times RepeatCount bits long, so it
            // always splits evenly into groups. For example, 12 characters with 6-bit groups give
            // 144 bits.
            for (int i = 0; i < RepeatCount; i++)
            {
                repeated += bits;
            }

            string shuffled = StringExtensions.ShuffleCharacters(repeated);
            string reshuffled = StringExtensions.ShuffleCharacters(shuffled);
            int half = repeated.Length / 2;
            string mixed = shuffled.Substring(0, half) + reshuffled.Substring(half);
            mixed = StringExtensions.MixCharacters(mixed);

            int mixedLength = mixed.Length;
            int position = 0;
            while (position < mixedLength)
            {
                // A group can reach 2^bitWidth - 1, which is above the alphabet size. For example,
                // 6 bits reach 63, and the modulo folds a value such as 50 back to 50 % 36 = 14.
                int alphabetIndex = Convert.ToInt32(mixed.Substring(position, bitWidth), 2) % alphabetLength;
                result += KeyAlphabet[alphabetIndex].ToString();
                position += bitWidth;
            }
            // The result must have at least KeyLength characters. If the shuffles keep the length,
            // 144 bits give 24 characters, and 12 of them are kept.
            return StringExtensions.ShuffleCharacters(result).Substring(0, KeyLength);
        }
    }
}

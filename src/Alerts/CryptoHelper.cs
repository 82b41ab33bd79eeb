/*
 * Provides string and file encryption helpers built on DES (ECB, PKCS7) and AES (CBC, PKCS7), plus
 * a SHA-1 based string digest and a loader that reads from either a local file or a URL. The DES
 * methods fall back to DefaultKey when no key is given, and they reuse the key as the IV when no
 * IV is given. The AES methods take their IV from the first 16 characters of Sha1Hex(key).
 * Ciphertext is written either as Base64 text or as a file, and each decrypt method needs the key
 * and IV used to encrypt. TryEncryptDes, TryDecryptDes, EncryptFile, EncryptFileInPlace,
 * DecryptFromSource, EncryptAes and DecryptAes catch every exception and return null or false,
 * while the rest let exceptions reach the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Support;

namespace Alerts
{
    /// <summary>
    /// Holds static helpers only; it also hosts WeightedChecksum as a string extension method, so
    /// callers can write text.WeightedChecksum().
    /// </summary>
    internal static class CryptoHelper
    {
        /// <summary>
        /// Every DES method uses this key whenever the caller passes a null or empty key. The field
        /// is public and writable, so changing it affects all later default-key calls, and data
        /// encrypted under the previous value must then be decrypted with that value passed
        /// explicitly.
        /// </summary>
        public static string DefaultKey = StringTable.GetString388();

        /// <summary>
        /// Binds to the native RtlZeroMemory routine, which overwrites length bytes starting at dst
        /// with zeros; dst must point to memory of at least that size.
        /// </summary>
        [DllImport("KERNEL32.DLL", SetLastError = false, EntryPoint = "RtlZeroMemory")]
        public static extern bool ZeroMemory(IntPtr dst, int length);

        /// <summary>
        /// Encrypts UTF-8 text with DES and returns Base64. Any failure, such as a key of the wrong
        /// length or null text, is thrown to the caller, unlike TryEncryptDes.
        /// </summary>
        public static string EncryptDes(string text, string key = "", string iv = null)
        {
            if (string.IsNullOrEmpty(key))
            {
                key = DefaultKey;
            }

            // The IV defaults to the key string, so a caller passing only a key gets the same IV
            // on both encrypt and decrypt.
            if (string.IsNullOrEmpty(iv))
            {
                iv = key;
            }

            DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
            dESCryptoServiceProvider.Mode = CipherMode.ECB;
            dESCryptoServiceProvider.Padding = PaddingMode.PKCS7;
            // DES takes exactly 8 key bytes, and ASCII gives one byte per character, so the key
            // must be 8 characters long or this setter throws; the same length rule holds for the
            // IV.
            dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
            dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
            // The plain text is UTF-8 encoded while the key and IV use ASCII; DecryptDes decodes
            // its result as UTF-8 to match.
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            // PKCS7 always adds 1 to 8 padding bytes. For example, 8 bytes of input become 16
            // bytes of ciphertext before Base64 encoding.
            return Convert.ToBase64String(dESCryptoServiceProvider.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }

        /// <summary>
        /// Reverses EncryptDes: it Base64-decodes the text, decrypts it and reads the bytes back as
        /// UTF-8. Malformed Base64, a wrong key or bad padding throws.
        /// </summary>
        public static string DecryptDes(string text, string key = "", string iv = null)
        {
            if (string.IsNullOrEmpty(key))
            {
                key = DefaultKey;
            }

            if (string.IsNullOrEmpty(iv))
            {
                iv = key;
            }

            DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
            dESCryptoServiceProvider.Mode = CipherMode.ECB;
            dESCryptoServiceProvider.Padding = PaddingMode.PKCS7;
            dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
            dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
            byte[] bytes = Convert.FromBase64String(text);
            // TransformFinalBlock strips the PKCS7 padding, so the result is 1 to 8 bytes shorter
            // than the ciphertext.
            byte[] decrypted = dESCryptoServiceProvider.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length);
            return Encoding.UTF8.GetString(decrypted);
        }

        /// <summary>
        /// Sums each UTF-16 code unit multiplied by its 1-based position, so "AB" gives 65*1 + 66*2
        /// = 197 and "BA" gives 66 + 130 = 196. Long strings can exceed int, which wraps silently
        /// unless the build enables checked arithmetic.
        /// </summary>
        public static int WeightedChecksum(this string text)
        {
            int length = text.Length;
            int sum = 0;
            for (int i = 0; i < length; i++)
            {
                sum += text[i] * (i + 1);
            }

            return sum;
        }

        /// <summary>
        /// Produces the same ciphertext as EncryptDes for the same inputs, but goes through a
        /// CryptoStream. Any exception, including a wrong key length, yields null instead of
        /// propagating.
        /// </summary>
        public static string TryEncryptDes(string text, string key = "", string iv = null)
        {
            try
            {
                if (string.IsNullOrEmpty(key))
                {
                    key = DefaultKey;
                }

                if (string.IsNullOrEmpty(iv))
                {
                    iv = key;
                }

                // Uses the same DES settings as EncryptDes; only the encryptor is kept, not the
                // provider.
                ICryptoTransform transform = new DESCryptoServiceProvider
                {
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7,
                    Key = Encoding.ASCII.GetBytes(key),
                    IV = Encoding.ASCII.GetBytes(iv)
                }.CreateEncryptor();
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                cryptoStream.Write(bytes, 0, bytes.Length);
                // FlushFinalBlock writes the padded last block, so ToArray must come after it or
                // the last block would be missing.
                cryptoStream.FlushFinalBlock();
                string result = Convert.ToBase64String(memoryStream.ToArray());
                cryptoStream.Flush();
                cryptoStream.Close();
                memoryStream.Close();
                memoryStream.Dispose();
                transform.Dispose();
                cryptoStream.Dispose();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Encrypts a whole file with DES into destinationPath, overwriting that file. On any
        /// exception it closes whichever file streams were opened and returns false.
        /// </summary>
        public static bool EncryptFile(string sourcePath, string destinationPath, string key = "", string iv = null)
        {
            FileStream sourceStream = null;
            FileStream destinationStream = null;
            try
            {
                if (string.IsNullOrEmpty(key))
                {
                    key = DefaultKey;
                }

                if (string.IsNullOrEmpty(iv))
                {
                    iv = key;
                }

                sourceStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read);
                // FileMode.Create truncates an existing destination, so sourcePath and
                // destinationPath must differ; EncryptFileInPlace goes through a temporary copy to
                // meet this.
                destinationStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write);
                ICryptoTransform transform = new DESCryptoServiceProvider
                {
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7,
                    Key = Encoding.ASCII.GetBytes(key),
                    IV = Encoding.ASCII.GetBytes(iv)
                }.CreateEncryptor();
                CryptoStream cryptoStream = new CryptoStream(destinationStream, transform, CryptoStreamMode.Write);
                // The entire source is buffered in one array sized from the file length, so the
                // file size is bounded by available memory and by array limits.
                byte[] buffer = new byte[sourceStream.Length];
                sourceStream.Read(buffer, 0, buffer.Length);
                cryptoStream.Write(buffer, 0, buffer.Length);
                cryptoStream.Flush();
                // Closing the crypto stream writes the final padded block into the destination and
                // also closes the destination stream.
                cryptoStream.Close();
                sourceStream.Flush();
                sourceStream.Close();
                destinationStream.Flush();
                destinationStream.Close();
                transform.Dispose();
                sourceStream.Dispose();
                cryptoStream.Dispose();
                return true;
            }
            catch (Exception)
            {
                // Either stream may still be null if the failure came from opening one of the
                // files.
                if (sourceStream != null)
                {
                    sourceStream.Close();
                }

                if (destinationStream != null)
                {
                    destinationStream.Close();
                }

                return false;
            }
        }

        /// <summary>
        /// Encrypts a file in place. The original is copied to a temporary file, that copy is
        /// encrypted back over the original path, and the copy is then deleted. Returns
        /// EncryptFile's result, or false if copying or deleting throws.
        /// </summary>
        public static bool EncryptFileInPlace(string path, string key = "", string iv = null)
        {
            try
            {
                // GetTempFileName creates an empty file, which is why the copy below must
                // overwrite.
                string tempFileName = Path.GetTempFileName();
                FileInfo fileInfo = new FileInfo(path);
                fileInfo.CopyTo(tempFileName, overwrite: true);
                string destinationPath = path;
                // Reading from the copy lets the original path be opened with FileMode.Create
                // while the plaintext is still available.
                bool result = EncryptFile(tempFileName, destinationPath, key, iv);
                File.Delete(tempFileName);
                return result;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stream-based counterpart of DecryptDes that returns null on any failure. The
        /// StreamReader follows a byte-order mark if one is present and otherwise decodes as UTF-8,
        /// matching the UTF-8 used on the encrypt side.
        /// </summary>
        public static string TryDecryptDes(string text, string key = "", string iv = null)
        {
            try
            {
                if (string.IsNullOrEmpty(key))
                {
                    key = DefaultKey;
                }

                if (string.IsNullOrEmpty(iv))
                {
                    iv = key;
                }

                DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
                dESCryptoServiceProvider.Mode = CipherMode.ECB;
                dESCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
                dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
                // The input must be Base64 of the ciphertext, as EncryptDes or TryEncryptDes
                // produce; bad Base64 throws and is turned into null by the catch.
                MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(text));
                ICryptoTransform transform = dESCryptoServiceProvider.CreateDecryptor();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read);
                string result = new StreamReader(cryptoStream).ReadToEnd();
                cryptoStream.Flush();
                cryptoStream.Close();
                memoryStream.Close();
                memoryStream.Dispose();
                transform.Dispose();
                cryptoStream.Dispose();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Decrypts a DES-encrypted file into destinationPath. It has no exception handling, so a
        /// missing file, a wrong key or bad padding throws to the caller.
        /// </summary>
        public static void DecryptFile(string sourcePath, string destinationPath, string key = "", string iv = null)
        {
            if (string.IsNullOrEmpty(key))
            {
                key = DefaultKey;
            }

            if (string.IsNullOrEmpty(iv))
            {
                iv = key;
            }

            DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
            dESCryptoServiceProvider.Mode = CipherMode.ECB;
            dESCryptoServiceProvider.Padding = PaddingMode.PKCS7;
            dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
            dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
            FileStream stream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read);
            ICryptoTransform transform = dESCryptoServiceProvider.CreateDecryptor();
            CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read);
            StreamWriter streamWriter = new StreamWriter(destinationPath);
            // The decrypted bytes pass through a StreamReader and a StreamWriter, so the output is
            // re-encoded text (UTF-8 by default) rather than a byte-for-byte copy.
            streamWriter.Write(new StreamReader(cryptoStream).ReadToEnd());
            stream.Flush();
            stream.Close();
            streamWriter.Flush();
            streamWriter.Close();
            transform.Dispose();
            stream.Dispose();
            cryptoStream.Dispose();
        }

        /// <summary>
        /// Decrypts DES ciphertext read from a local path or a URL, as chosen by OpenFileOrUrl, and
        /// returns it as text, or null on any failure.
        /// </summary>
        public static string DecryptFromSource(string source, string key = "", string iv = null)
        {
            Stream stream = null;
            try
            {
                if (string.IsNullOrEmpty(key))
                {
                    key = DefaultKey;
                }

                if (string.IsNullOrEmpty(iv))
                {
                    iv = key;
                }

                DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
                dESCryptoServiceProvider.Mode = CipherMode.ECB;
                dESCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
                dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
                // The source is read as raw ciphertext bytes, not Base64, so it must hold output
                // like EncryptFile's rather than EncryptDes's.
                stream = OpenFileOrUrl(source);
                ICryptoTransform transform = dESCryptoServiceProvider.CreateDecryptor();
                CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read);
                string result = new StreamReader(cryptoStream).ReadToEnd();
                stream.Flush();
                stream.Close();
                cryptoStream.Flush();
                cryptoStream.Close();
                transform.Dispose();
                stream.Dispose();
                cryptoStream.Dispose();
                return result;
            }
            catch (Exception)
            {
                // stream is still null if OpenFileOrUrl itself threw, for example for a missing
                // file or an unreachable URL.
                if (stream != null)
                {
                    stream.Flush();
                    stream.Close();
                }

                return null;
            }
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of text with SHA-1. It then appends each of the 20 hash bytes,
        /// formatted with a table format string, to a starting string from the table. The AES
        /// methods take their IV from the first 16 characters of this result.
        /// </summary>
        public static string Sha1Hex(string text)
        {
            SHA1 sHA = SHA1.Create();
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            byte[] hash = sHA.ComputeHash(bytes);
            string result = StringTable.GetString11();
            foreach (byte value in hash)
            {
                // SHA-1 always yields 20 bytes, so this loop always runs 20 times.
                result += string.Format(StringTable.GetString387(), value);
            }

            return result;
        }

        /// <summary>
        /// Walks text and adds each character's numeric code point to a growing string: in front of
        /// it for even indexes, after it for odd ones. It then returns Sha1Hex of the result. For
        /// "abc", the string becomes "97abc", then "97abc98", then "9997abc98".
        /// </summary>
        public static string HashInterleaved(string text)
        {
            int length = text.Length;
            string combined = text;
            for (int i = 0; i < length; i++)
            {
                // ConvertToUtf32 throws on a low surrogate at index i. For a surrogate pair the
                // loop also reaches the low half, so any text containing characters outside the
                // Basic Multilingual Plane makes this method throw.
                int code = char.ConvertToUtf32(text, i);
                if (i % 2 == 1)
                {
                    combined += code;
                    continue;
                }

                combined = code + combined;
            }

            return Sha1Hex(combined);
        }

        /// <summary>
        /// Returns true only when the pattern's first match covers all of text; a match on just
        /// part of the text does not count.
        /// </summary>
        public static bool MatchesPattern(string text)
        {
            Match match = Regex.Match(text, StringTable.GetString16());
            if (match.Success)
            {
                return match.Value.Equals(text);
            }

            return false;
        }

        /// <summary>
        /// Sends a request through WebRequest and returns the response body stream. Network or HTTP
        /// errors throw here, and the caller owns the returned stream and must close it.
        /// </summary>
        public static Stream OpenRemoteStream(string url)
        {
            return WebRequest.Create(url).GetResponse().GetResponseStream();
        }

        /// <summary>
        /// Sends source to the network when MatchesPattern accepts it, and otherwise opens it as a
        /// local file for reading. In both cases the caller disposes the result.
        /// </summary>
        public static Stream OpenFileOrUrl(string source)
        {
            if (MatchesPattern(source))
            {
                return OpenRemoteStream(source);
            }

            return new FileStream(source, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Encrypts text with AES-CBC and returns Base64, or null on any error. The key is the
        /// ASCII bytes of key, so it must be 16, 24 or 32 characters. The IV is the first 16
        /// characters of Sha1Hex(key), so the same key always gives the same IV.
        /// </summary>
        public static string EncryptAes(string text, string key)
        {
            try
            {
                string hash = Sha1Hex(key);
                int ivLength = 16;
                // Substring throws if the digest string has fewer than 16 characters. ASCII
                // encoding turns any 16 characters into exactly 16 bytes, which is the AES block
                // size.
                string iv = hash.Substring(0, ivLength);
                string result = null;
                using (AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider())
                {
                    aesCryptoServiceProvider.Mode = CipherMode.CBC;
                    aesCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                    aesCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
                    aesCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
                    ICryptoTransform transform = aesCryptoServiceProvider.CreateEncryptor(aesCryptoServiceProvider.Key, aesCryptoServiceProvider.IV);
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                        {
                            using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                            {
                                streamWriter.Write(text);
                            }

                            // ToArray runs after the StreamWriter has been disposed. Disposing it
                            // closes the CryptoStream and writes the final padded block, so
                            // reading earlier would drop that block. ToArray still works on a
                            // closed MemoryStream.
                            result = Convert.ToBase64String(memoryStream.ToArray());
                        }
                    }
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reverses EncryptAes under the same key rules, and returns null for bad Base64, a wrong
        /// key or bad padding.
        /// </summary>
        public static string DecryptAes(string text, string key)
        {
            try
            {
                string hash = Sha1Hex(key);
                int ivLength = 16;
                string iv = hash.Substring(0, ivLength);
                string result = null;
                using (AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider())
                {
                    aesCryptoServiceProvider.Mode = CipherMode.CBC;
                    aesCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                    aesCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
                    aesCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
                    ICryptoTransform transform = aesCryptoServiceProvider.CreateDecryptor(aesCryptoServiceProvider.Key, aesCryptoServiceProvider.IV);
                    using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(text)))
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read))
                        {
                            using (StreamReader streamReader = new StreamReader(cryptoStream))
                            {
                                result = streamReader.ReadToEnd();
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Streams a file through AES-CBC into destinationPath, overwriting that file, without
        /// buffering the whole file; exceptions propagate. DecryptFileAes, DecryptAesToStream and
        /// DecryptAesFileToText read the resulting file layout.
        /// </summary>
        public static void EncryptFileAes(string sourcePath, string destinationPath, string key)
        {
            string hash = Sha1Hex(key);
            int ivLength = 16;
            string iv = hash.Substring(0, ivLength);
            using (AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider())
            {
                aesCryptoServiceProvider.Mode = CipherMode.CBC;
                aesCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                aesCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
                aesCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
                ICryptoTransform transform = aesCryptoServiceProvider.CreateEncryptor(aesCryptoServiceProvider.Key, aesCryptoServiceProvider.IV);
                // The destination is opened before the source, so a missing source throws after
                // the destination has already been created or truncated.
                using (FileStream destination = new FileStream(destinationPath, FileMode.Create))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(destination, transform, CryptoStreamMode.Write))
                    {
                        using (FileStream fileStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read))
                        {
                            // When the CryptoStream's using block ends, disposing it writes the
                            // final padded block before the destination closes.
                            fileStream.CopyTo(cryptoStream);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses EncryptFileAes into destinationPath. A wrong key usually shows up as a padding
        /// exception when the last block is read, and exceptions propagate.
        /// </summary>
        public static void DecryptFileAes(string sourcePath, string destinationPath, string key)
        {
            string hash = Sha1Hex(key);
            int ivLength = 16;
            string iv = hash.Substring(0, ivLength);
            using (AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider())
            {
                aesCryptoServiceProvider.Mode = CipherMode.CBC;
                aesCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                aesCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
                aesCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
                ICryptoTransform transform = aesCryptoServiceProvider.CreateDecryptor(aesCryptoServiceProvider.Key, aesCryptoServiceProvider.IV);
                using (FileStream fileStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(fileStream, transform, CryptoStreamMode.Read))
                    {
                        using (FileStream destination = new FileStream(destinationPath, FileMode.Create))
                        {
                            cryptoStream.CopyTo(destination);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts an AES file fully into a new MemoryStream. The file and crypto streams are
        /// closed on return, but the returned stream stays open and belongs to the caller.
        /// </summary>
        public static Stream DecryptAesToStream(string path, string key)
        {
            string hash = Sha1Hex(key);
            int ivLength = 16;
            string iv = hash.Substring(0, ivLength);
            using (AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider())
            {
                aesCryptoServiceProvider.Mode = CipherMode.CBC;
                aesCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                aesCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
                aesCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
                ICryptoTransform transform = aesCryptoServiceProvider.CreateDecryptor(aesCryptoServiceProvider.Key, aesCryptoServiceProvider.IV);
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read))
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        cryptoStream.CopyTo(memoryStream);
                        // Rewinding lets the caller read from the start; without it, reads would
                        // begin at the end and return nothing.
                        memoryStream.Position = 0;
                        return memoryStream;
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts an AES file and returns its contents as text, decoded as UTF-8 unless a
        /// byte-order mark says otherwise; exceptions propagate.
        /// </summary>
        public static string DecryptAesFileToText(string path, string key)
        {
            string hash = Sha1Hex(key);
            int ivLength = 16;
            string iv = hash.Substring(0, ivLength);
            using (AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider())
            {
                aesCryptoServiceProvider.Mode = CipherMode.CBC;
                aesCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                aesCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
                aesCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(iv);
                ICryptoTransform transform = aesCryptoServiceProvider.CreateDecryptor(aesCryptoServiceProvider.Key, aesCryptoServiceProvider.IV);
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read))
                    {
                        using (StreamReader streamReader = new StreamReader(cryptoStream))
                        {
                            return streamReader.ReadToEnd();
                        }
                    }
                }
            }
        }
    }
}

/*
 * Holds one cached key/value pair with an expiry and a creation timestamp, and turns it into, and
 * back from, an AES-encrypted JSON string for storage. Serialize and Deserialize use the same
 * field names from StringTable and an encryption key derived from the entry's own key. Because of
 * that, Deserialize can only read data if the instance was constructed with the same key that
 * wrote it.
 */
using Alerts;
using Lib;
using Newtonsoft.Json;
using Support;
using System;
using System.Collections.Generic;
using App.Services;

namespace Charting
{
    class CacheEntry
    {
        protected string key;
        protected object value;
        /// <summary>
        /// Same time scale as TimeConverter.PhpNowTimestamp, in seconds when set through ExpiresIn;
        /// 0 means the entry never expires.
        /// </summary>
        protected int expiry;
        protected int createdAt;
        public string Key()
        {
            return key;
        }

        public object Value()
        {
            return value;
        }

        public void SetValue(object newValue)
        {
            value = newValue;
        }

        public int Expiry()
        {
            return expiry;
        }

        public void SetExpiry(int timestamp)
        {
            expiry = timestamp;
        }

        public int CreatedAt()
        {
            return createdAt;
        }

        public CacheEntry(string entryKey, object entryValue = null, int entryExpiry = 0)
        {
            key = entryKey;
            value = entryValue;
            expiry = entryExpiry;
            createdAt = (int)TimeConverter.PhpNowTimestamp();
        }

        public bool IsExpired()
        {
            // The entry is live until expiry is passed. Expiry 0 is never expired, and expiry 1000
            // counts as expired once the current timestamp reaches 1001.
            return expiry > 0 && TimeConverter.PhpNowTimestamp() > expiry;
        }

        public void ExpiresIn(int seconds)
        {
            expiry = (int)TimeConverter.PhpNowTimestamp() + seconds;
        }

        public bool HasValue()
        {
            // A null value counts as missing even when the entry has not expired.
            return value != null && !IsExpired();
        }

        public string Serialize()
        {
            return CryptoHelper.EncryptAes(JsonConvert.SerializeObject(new Dictionary<string, object>()
            {
                [StringTable.GetKeyField()] = key,
                [StringTable.GetValueField()] = value,
                [StringTable.GetExpiryField()] = expiry,
                [StringTable.GetCreatedField()] = createdAt
            }), EncryptionKey());
        }

        public void Deserialize(string data)
        {
            try
            {
                // Decryption uses the key already held. If this or the JSON parse fails, the catch
                // leaves every field unchanged; a failure after the first assignment keeps the
                // fields set so far.
                data = CryptoHelper.DecryptAes(data, EncryptionKey());
                var fields = JsonConvert.DeserializeObject<Dictionary<string, object>>(data);
                key = fields[StringTable.GetKeyField()].ToString();
                value = fields[StringTable.GetValueField()];
                expiry = Convert.ToInt32(fields[StringTable.GetExpiryField()]);
                createdAt = Convert.ToInt32(fields[StringTable.GetCreatedField()]);
            }
            catch { }
        }

        protected string EncryptionKey()
        {
            // Depends only on key: the SHA-1 hex of key, the SHA-1 hex of key doubled, and key
            // again, cut to its first 32 characters.
            return CryptoHelper.Sha1Hex(key + CryptoHelper.Sha1Hex(key + key) + key).Substring(0, 32);
        }
    }
}

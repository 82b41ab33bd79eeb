/*
 * Maps the result_info table to an entity, pairing properties with snake_case columns and giving
 * defaults for the encryption flag and malpractice text.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Support;

namespace TestCentre
{
    [Table("result_info")]
    class ResultTable
    {
        public int Id { get; set; }
        public string Regno { get; set; }

        [Column("test_code")]
        public string TestCode { get; set; }

        [Column("class_name")]
        public string ClassName { get; set; }

        [Column("batch_no")]
        public string BatchNo { get; set; }

        public string Data { get; set; }

        [Column("malpractice_count")]
        public int MalpracticeCount { get; set; }
        public string Source { get; set; }

        [Column("device_code")]
        public string DeviceCode { get; set; }

        [Column("entry_date")]
        public int EntryDate { get; set; }
        /// <summary>
        /// New rows default to 1, so they count as encrypted unless changed.
        /// </summary>
        public int Encrypted { get; set; } = 1;
        public bool IsEncrypted()
        {
            // Only exactly 1 counts; 0, 2 or any other value yields false.
            return Encrypted == 1;
        }
        public string Malpractices { get; set; } = StringTable.GetString11();
    }
}

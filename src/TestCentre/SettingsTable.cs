/*
 * Entity for the settings table: each row holds a string value under a string key, and
 * SettingsCache reads and writes these rows.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace TestCentre
{
    [Table("settings")]
    internal class SettingsTable
    {
        [Column("id")]
        public int Id { get; set; }

        [Column("key")]
        public string Key { get; set; }

        [Column("value")]
        public string Value { get; set; }

        [Column("update_date")]
        public int UpdateDate { get; set; }
    }
}

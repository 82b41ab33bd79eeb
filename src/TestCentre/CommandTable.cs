/*
 * Maps rows of command_tab through Entity Framework annotations, with each Column attribute naming
 * the snake_case database column. Id and Status use their property names, and Id is the key by
 * Entity Framework's naming convention.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace TestCentre
{
    [Table("command_tab")]
    class CommandTable
    {
        public int Id { get; set; }

        [Column("device_id")]
        public int DeviceId { get; set; }

        [Column("task_name")]
        public string TaskName { get; set; }

        [Column("task_data")]
        public string TaskData { get; set; }

        /// <summary>
        /// Stored as an int, like the update and entry dates.
        /// </summary>
        [Column("expiry_date")]
        public int ExpiryDate { get; set; }

        [Column("response_data")]
        public string ResponseData { get; set; }

        public string Status { get; set; }

        [Column("update_date")]
        public int UpdateDate { get; set; }

        [Column("entry_date")]
        public int EntryDate { get; set; }

    }
}

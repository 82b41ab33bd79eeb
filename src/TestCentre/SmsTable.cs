/*
 * Entity for SMS templates in sms_template; SmsManager looks templates up by Name. UpdateWith
 * copies only Sender and Message, leaving Id, Name and EntryDate unchanged. ExcludedColumns adds
 * one name to the base list.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Support;

namespace TestCentre
{
    [Table("sms_template")]
    internal class SmsTable : BaseTable
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Message { get; set; }

        [Column("entry_date")]
        public int EntryDate { get; set; }

        public string Sender { get; set; } = StringTable.GetString11();

        public void UpdateWith(SmsTable otherTable)
        {
            Sender = otherTable.Sender;
            Message = otherTable.Message;
        }

        protected override List<string> ExcludedColumns()
        {
            List<string> columns = base.ExcludedColumns();
            columns.Add(StringTable.SmsExcludedColumn());
            return columns;
        }
    }
}

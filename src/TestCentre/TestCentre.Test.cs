/*
 * Entity Framework entity for the accreditation_info table. Its Column attributes map TestId,
 * DateAccredited and EntryDate to snake_case column names, and both dates are held as int.
 */
using MySql.Data.EntityFramework;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace TestCentre
{
    [Table("accreditation_info")]
    class AccreditationTable
    {
        /// <summary>
        /// Id becomes the key by Entity Framework's naming convention.
        /// </summary>
        public int Id { get; set; }
        [Column("test_id")]
        public int TestId { get; set; }
        public String Type { get; set;}
        public String Data { get; set;}
        public int Accredited { get; set; }
        [Column("date_accredited")]
        public int DateAccredited { get; set; }
        [Column("entry_date")]
        public int EntryDate { get; set; }
    }
}

/*
 * Maps the biometrics_info table: each row links a Type and Data pair to a CandidateId, with
 * expiry, update and entry times held as ints.
 */
namespace TestCentre
{
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("biometrics_info")]
    internal class BiometricsTable
    {
        public int Id { get; set; }
        [Column("candidate_id")]
        public int CandidateId { get; set; }
        public string Type { get; set; }
        public string Data { get; set; }
        [Column("expiry_date")]
        public int ExpiryDate { get; set; }
        [Column("update_date")]
        public int UpdateDate { get; set; }
        [Column("entry_date")]
        public int EntryDate { get; set; }
    }
}

namespace App.Texts
{
    /// <summary>
    /// The texts of the result upload, submission download and result analysis jobs: messages, labels, field keys and file extensions. Hidden like the string table's: each holds its own name as a placeholder. In its own namespace, imported only by its callers.
    /// </summary>
    internal static class ResultTexts
    {
        public const string _dat = "_dat";
        public const string analyze_results_title = "analyze_results_title";
        public const string attachment_scores_zip = "attachment_scores_zip";
        public const string cancel = "cancel";
        public const string close = "close";
        public const string content_code = "content_code";
        public const string download_submissions = "download_submissions";
        public const string downloading_submission_images_progress = "downloading_submission_images_progress";
        public const string downloading_submissions = "downloading_submissions";
        public const string downloading_submissions_progress = "downloading_submissions_progress";
        public const string empty = "empty";
        public const string extension_zip = "extension_zip";
        public const string field_centre_id = "field_centre_id";
        public const string field_data = "field_data";
        public const string field_images = "field_images";
        public const string field_key = "field_key";
        public const string field_key_frequency = "field_key_frequency";
        public const string field_passphrase = "field_passphrase";
        public const string field_photo_file = "field_photo_file";
        public const string field_regno = "field_regno";
        public const string field_submissions = "field_submissions";
        public const string field_test = "field_test";
        public const string field_test_code = "field_test_code";
        public const string field_test_info = "field_test_info";
        public const string field_upload = "field_upload";
        public const string field_url = "field_url";
        public const string flag_as_waec = "flag_as_waec";
        public const string group_result_by = "group_result_by";
        public const string no_candidate_selected = "no_candidate_selected";
        public const string no_new_result_uploaded = "no_new_result_uploaded";
        public const string no_results_to_analyze = "no_results_to_analyze";
        public const string no_submission_downloaded = "no_submission_downloaded";
        public const string ok = "ok";
        public const string print = "print";
        public const string result_import = "result_import";
        public const string results_uploaded_out_of_max = "results_uploaded_out_of_max";
        public const string s = "s";
        public const string season = "season";
        public const string species_report = "species_report";
        public const string subject = "subject";
        public const string submission_source = "submission_source";
        public const string submissions_downloaded = "submissions_downloaded";
        public const string submit_results = "submit_results";
        public const string submitting_results = "submitting_results";
        public const string summary_and_details = "summary_and_details";
        public const string summary_only = "summary_only";
        public const string table_divider = "table_divider";
        public const string unable_generate_report = "unable_generate_report";
        public const string uploading_candidate_results_progress = "uploading_candidate_results_progress";
    }
}

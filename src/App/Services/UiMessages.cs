/*
 * Holds the fixed English wording of the user interface as public const string fields of one
 * static class: window titles, button captions, field labels, status lines, hints, and error and
 * confirmation messages. Nothing here runs code or holds state, so there is no call order to keep.
 * Each value is a compile-time constant that the compiler copies into every place that names it,
 * so changed text shows up only after that code is rebuilt. Most values are whole phrases, but a
 * few are pieces: suffixes that start with a space, a message ending in a line break, one
 * composite format item and two bracketed tokens.
 */
using System;

namespace App.Services
{
    /// <summary>
    /// Declared static, so it cannot be instantiated and every member is reached as
    /// UiMessages.Name. A namespace-level class with no access modifier is internal, so only code
    /// in the same assembly can name these constants. Several texts appear twice under different
    /// names. Each copy is its own constant, and editing one never changes the other.
    /// </summary>
    static class UiMessages
    {
        /// <summary>
        /// Same text as OopsHeading further down. Changing the wording of one leaves every place
        /// that uses the other unchanged, so matching titles need both edited.
        /// </summary>
        public const string OopsTitle = "Oops...";
        public const string SelectSubjectPrompt = "Please select a subject";
        /// <summary>
        /// The total time allowed to finish a test.
        /// </summary>
        public const string SetTotalTimePrompt = "Please set the total time";
        /// <summary>
        /// Identity of a person
        /// </summary>
        public const string UsernameRequired = "Please provide a username";
        /// <summary>
        /// Product not activated.
        /// </summary>
        public const string NotActivatedSuffix = " (Not Activated)";
        /// <summary>
        /// NotActivatedSuffix, just above, begins with a space so it can be appended straight after
        /// a name: "Product" + NotActivatedSuffix gives "Product (Not Activated)". ProductKeyLabel
        /// has the same text as ProductKeyHeading below.
        /// </summary>
        public const string ProductKeyLabel = "Product Key";
        public const string ActivationTitle = "Activation";
        /// <summary>
        /// WrongActivationKeyMessage and ActivatedSuccessMessage word the two possible results of
        /// entering a key, and only the second ends in an exclamation mark.
        /// EnterActivationKeyPrompt and ActivationKeySmsMessage word the request for the key
        /// itself.
        /// </summary>
        public const string WrongActivationKeyMessage = "You entered a wrong activation key";
        public const string ActivatedSuccessMessage = "Successfully Activated!";
        public const string EnterActivationKeyPrompt = "Enter Your Activation Key";
        /// <summary>
        /// The embedded \n splits this message into two lines, "You do not have an Activation Key."
        /// and "Please activate.", wherever the displaying control honours line breaks.
        /// </summary>
        public const string NoActivationKeyMessage = "You do not have an Activation Key.\nPlease activate.";
        public const string SelectionIgnoredMessage = "Your selection will be ignored until you activate";
        /// <summary>
        /// The capitals are written into the literal itself, so any display that shows the text as
        /// given shows it in upper case. The casing cannot be changed without editing this value.
        /// </summary>
        public const string ProcessingStatus = "PROCESSING...";
        public const string PasswordRequired = "Provide a password";
        public const string OopsHeading = "Oops...";
        public const string HmmTitle = "Hmm...";
        /// <summary>
        /// The three-dot endings on HmmTitle, NextStepLabel and the two Oops texts are three
        /// ordinary full stops in the literal, not a single ellipsis character.
        /// </summary>
        public const string NextStepLabel = "Next Step...";
        public const string BackButton = "Back";
        public const string ContinueButton = "Continue";
        /// <summary>
        /// The space before \n leaves a trailing space on the first line, "Enter the Activation Key
        /// you received ". The second line is "via SMS or online.".
        /// </summary>
        public const string ActivationKeySmsMessage = "Enter the Activation Key you received \nvia SMS or online.";
        public const string LastStepLabel = "Last Step";
        public const string ActivateButton = "Activate";
        public const string ActivateOnlineButton = "Activate Product Online";
        /// <summary>
        /// Identical to ProductKeyLabel above; the two are independent constants.
        /// </summary>
        public const string ProductKeyHeading = "Product Key";
        public const string CancelButton = "Cancel";
        public const string GotItButton = "Got It";
        public const string HowToBuyLabel = "How To Buy";
        public const string CustomerCareLabel = "Customer Care";
        public const string ProductNotActivatedMessage = "You have not activated this product.";
        public const string ActivateNowButton = "Activate Now";
        public const string BuyOnlineButton = "Buy Online";
        public const string BuyOptionsLabel = "Buy Options";
        public const string DictionaryLabel = "Dictionary";
        public const string PaymentLabel = "Payment";
        /// <summary>
        /// FailedPaymentTitle and SuccessfulPaymentTitle differ only in their first word, Failed or
        /// Successful.
        /// </summary>
        public const string FailedPaymentTitle = "Failed Payment";
        public const string SuccessfulPaymentTitle = "Successful Payment";
        public const string OkayButton = "Okay";
        public const string PrintButton = "Print";
        public const string CloseButton = "Close";
        public const string ProductActivationTitle = "Product Activation";
        public const string ActivateWithKeyLabel = "Activate With Key";
        /// <summary>
        /// ActivateWithKeyLabel and ActivateWithPinLabel name two alternative activation routes,
        /// one by key and one by PIN. They match the words of ActivationKeyLengthPrompt and
        /// PinLabel below.
        /// </summary>
        public const string ActivateWithPinLabel = "Activate With PIN";
        public const string BuyActivationKeyLabel = "Buy Activation Key";
        /// <summary>
        /// The length 12 exists here only as words in the prompt. This class checks nothing, so if
        /// the number of characters a key must have ever changes, this text has to be edited by
        /// hand to match.
        /// </summary>
        public const string ActivationKeyLengthPrompt = "Enter Activation key (12 characters)";
        public const string PinLabel = "PIN";
        public const string SendViaLabel = "Send Via";
        /// <summary>
        /// Two choices are packed into one string, separated by a comma with no space, so splitting
        /// on ',' gives "SMS" and "Internet". A further choice would be added as another
        /// comma-separated entry, and no entry can itself contain a comma.
        /// </summary>
        public const string SmsInternetOptions = "SMS,Internet";
        public const string ProceedButton = "Proceed";
        public const string SendSmsButton = "Send SMS";
        public const string SendBulkSmsButton = "Send Bulk SMS";
        public const string TakeTestOnlineButton = "Take Test Online";
        public const string CopySmsButton = "Copy SMS";
        public const string CityLabel = "City";
        public const string CityLocalGovernmentLabel = "City / Local Government";
        public const string CopyButton = "Copy";
        public const string NameLabel = "Name";
        public const string ChangeButton = "Change";
        public const string ClearButton = "Clear";
        public const string SearchButton = "Search";
        public const string SearchWordPrompt = "Type a word or phrase";
        public const string SearchCoursePrompt = "Type a course";
        /// <summary>
        /// Several messages below end in a yes-or-no question, for example
        /// DuplicateContentCodeMessage, DeleteContentWarningMessage and UninstallWarningMessage.
        /// YesButton and NoButton hold the matching answer words, and KeepButton and
        /// DeleteOrKeepDatabaseTitle carry keep-or-delete wording.
        /// </summary>
        public const string YesButton = "Yes";
        public const string NoButton = "No";
        public const string CalculatorLabel = "Calculator";
        public const string BookmarkLabel = "Bookmark";
        public const string BookmarksLabel = "Bookmarks";
        public const string ReportErrorLabel = "Report Error";
        public const string ShareLabel = "Share";
        public const string LogOutLabel = "Log Out";
        public const string ResultLabel = "Result";
        public const string CorrectionLabel = "Correction";
        public const string DetailLabel = "Detail";
        public const string TheoryLabel = "Theory";
        public const string UngradedQuestionMessage = "Question Cannot Be Graded Automatically";
        public const string FinalAnswerPrompt = "Provide Final Answer";
        public const string YourAnswerPrompt = "Provide Your Answer";
        public const string AttemptedLabel = "Attempted";
        public const string AnswerPrompt = "Provide Answer";
        public const string ModeLabel = "Mode";
        public const string TotalTimeLabel = "Total Time";
        public const string OptionsLabel = "Options";
        public const string ShuffleLabel = "Shuffle";
        public const string QuestionsLabel = "Questions";
        /// <summary>
        /// Same text as OptionsLabel three lines up. Renaming one caption does not carry over to
        /// the other.
        /// </summary>
        public const string OptionsHeading = "Options";
        public const string InstructionsLabel = "Instructions";
        public const string ClickToViewLabel = "Click To View";
        public const string NineKeysTitle = "The Nine Keys";
        /// <summary>
        /// This is the only label here written entirely in lower case. The literal is stored
        /// exactly like this, so any capitalisation has to come from the code that displays it.
        /// </summary>
        public const string UsersLabel = "users";
        public const string ServerLabel = "Server";
        public const string HomeLabel = "Home";
        public const string DashboardLabel = "Dashboard";
        public const string CandidateLabel = "Candidate";
        public const string CandidatesLabel = "Candidates";
        public const string AddButton = "Add";
        public const string ModifyButton = "Modify";
        public const string GroupActionLabel = "Group Action";
        /// <summary>
        /// TestsBulkActionHint and the three filter hints after it share the pattern "Use this to
        /// ...". The bulk hint also says that the action covers every test currently showing,
        /// including those on other pages, so its wording has to stay true to that scope.
        /// </summary>
        public const string TestsBulkActionHint = "Use this to license, delete or modify all tests currently showing including those in other pages.";
        public const string TestFilterHint = "Use this to filter the tests you want to view.";
        public const string CandidateFilterHint = "Use this to filter the candidates you want to view.";
        public const string ResultFilterHint = "Use this to filter the results you want to view.";
        public const string ViewLabel = "View";
        public const string ContentLabel = "Content";
        public const string UpdateButton = "Update";
        public const string SingleLabel = "Single";
        public const string GroupLabel = "Group";
        public const string MonitorTestLabel = "Monitor Test";
        public const string MonitorClientLabel = "Monitor Client";
        public const string TestLabel = "Test";
        public const string StudyMaterialLabel = "Study Material";
        public const string LicenseLabel = "License";
        public const string AccountLabel = "Account";
        /// <summary>
        /// The ampersand is doubled because controls that treat a single &amp; as a mnemonic
        /// marker, as Windows Forms labels and menus do by default, show "&amp;&amp;" as one
        /// "&amp;". Written with one &amp;, the T would be underlined instead and no ampersand
        /// would be shown.
        /// </summary>
        public const string BuyAndTransferLabel = "Buy && Transfer";
        public const string HistoryLabel = "History";
        public const string SettingsLabel = "Settings";
        public const string SmsLabel = "SMS";
        public const string ReplaceButton = "Replace";
        public const string DeleteButton = "Delete";
        public const string UploadingContentTitle = "Uploading Content";
        /// <summary>
        /// The \n puts the question "Do you want to replace existing content?" on its own line
        /// after the statement. The space before the break stays at the end of the first line.
        /// </summary>
        public const string DuplicateContentCodeMessage = "This content code already exists. \nDo you want to replace existing content?";
        /// <summary>
        /// A long warning is followed by \n and a question, so the yes-or-no question sits on a
        /// separate line. DeleteCorrectionsWarningMessage and ClearCameraRecordWarningMessage use
        /// the same statement-then-question layout.
        /// </summary>
        public const string DeleteContentWarningMessage = "All content under the selected code will be deleted. This may affect pending tests that rely on such content. \nDo you want to proceed with the deletion?";
        public const string EditButton = "Edit";
        public const string ImportButton = "Import";
        public const string ManageButton = "Manage";
        public const string FromExcelFileLabel = "From Excel File";
        public const string FromCsvFileLabel = "From CSV File";
        public const string FromExternalUrlLabel = "From External URL";
        public const string FromTableLabel = "From Table";
        public const string RequestErrorMessage = "An error occurred while processing your request.";
        /// <summary>
        /// This text ends with a colon and \n, so it reads as a header for text joined after it.
        /// For example, ClientErrorMessage + "Timeout" shows the header line and then "Timeout" on
        /// a line of its own. Shown alone, it ends with an empty line.
        /// </summary>
        public const string ClientErrorMessage = "A serious error occurred during a request from a client device. Here is the error message:\n";
        public const string RegNoLabel = "Reg No";
        public const string RegistrationNumberLabel = "Registration Number";
        /// <summary>
        /// One of three hints that ask for comma-separated entries, alongside SeparateEntriesHint
        /// and RegNumbersHint. RegNosHint and RegNumbersHint differ only in how they abbreviate
        /// registration numbers.
        /// </summary>
        public const string RegNosHint = "Reg Nos (separate multiple entries by comma)";
        public const string EmailLabel = "Email";
        public const string PhoneLabel = "Phone";
        /// <summary>
        /// Begins with a space so that plain concatenation reads correctly: EmailLabel +
        /// OptionalSuffix gives "Email (Optional)". Without the space it would read
        /// "Email(Optional)".
        /// </summary>
        public const string OptionalSuffix = " (Optional)";
        public const string ClassNameLabel = "Class Name";
        public const string AddCandidateButton = "Add Candidate";
        public const string EditCandidateButton = "Edit Candidate";
        public const string RetryButton = "Retry";
        public const string FilterButton = "Filter";
        public const string BiometricsLabel = "Biometrics";
        /// <summary>
        /// ConnectingToDatabaseStatus and the Uploading... statuses carry no trailing dots and are
        /// in title case, unlike ProcessingStatus, which is in capitals with three dots.
        /// </summary>
        public const string ConnectingToDatabaseStatus = "Connecting To Database";
        public const string UploadingCandidatesStatus = "Uploading Candidates";
        public const string ExportButton = "Export";
        public const string ToExcelLabel = "To Excel";
        public const string ToCsvLabel = "To CSV";
        public const string ToTableLabel = "To Table";
        public const string ToDocumentLabel = "To Document";
        public const string CorrectionsToPdfsLabel = "Corrections To PDFs";
        public const string ResultsToPdfsLabel = "Results To PDFs";
        public const string NoCandidatesToExportMessage = "No candidates to export";
        public const string DataExportedMessage = "Data successfully exported";
        public const string DataExportFailedMessage = "Failed to export data";
        public const string ExportDataTitle = "Export Data";
        public const string FilterByRegNumbersLabel = "Filter By Reg Numbers";
        public const string FilterByClassNameLabel = "Filter By Class Name";
        public const string FilterByStatusLabel = "Filter By Status";
        public const string FilterByContentCodeLabel = "Filter By Content Code";
        public const string FilterTestLabel = "Filter Test";
        public const string FilterResultLabel = "Filter Result";
        public const string UploadingTestsStatus = "Uploading Tests";
        public const string UploadingStudyMaterialsStatus = "Uploading Study Materials";
        public const string SetTestButton = "Set Test";
        public const string SetStudyMaterialButton = "Set Study Material";
        public const string EditTestButton = "Edit Test";
        public const string ForCandidateLabel = "For A Candidate";
        public const string ForClassLabel = "For A Class";
        public const string RegnoNotFoundMessage = "Regno does not exist";
        public const string ClassNameNotFoundMessage = "No class name exists";
        public const string NumberOfSubjectLabel = "Number of Subject";
        public const string NoContentMessage = "No content is available";
        public const string SubjectLabel = "Subject";
        public const string SubjectsLabel = "Subjects";
        public const string SubjectScoresLabel = "Subject Scores";
        public const string SeasonLabel = "Season";
        public const string SeasonsLabel = "Seasons";
        public const string ExaminerLabel = "Examiner";
        public const string ExamNameLabel = "Exam Name";
        public const string NumberOfQuestionLabel = "Number of Question";
        public const string BatchNoLabel = "Batch No";
        public const string SendButton = "Send";
        public const string SendResultButton = "Send Result";
        public const string ProcessButton = "Process";
        public const string ProgressLabel = "Progress";
        public const string NoTestProvidedMessage = "No test is provided";
        public const string NoLectureProvidedMessage = "No lecture is provided";
        public const string PreLicenseLabel = "Pre-license";
        public const string PreVerifyLabel = "Pre-verify";
        public const string AccreditButton = "Accredit";
        public const string FilterByDateLabel = "Filter By Date";
        public const string FilterByRecentLabel = "Filter By Recent";
        public const string FilterByRegnoLabel = "Filter By Regno";
        public const string NoTestsLabel = "No Tests";
        public const string NoStudyMaterialLabel = "No Study Material";
        public const string NoStudyProgressLabel = "No Study Progress";
        public const string StudyProgressLabel = "Study Progress";
        public const string ShuffleQuestionLabel = "Shuffle Question";
        public const string ShuffleOptionLabel = "Shuffle Option";
        public const string FilterByBatchNoLabel = "Filter By Batch No";
        public const string CannotModifyTestMessage = "Cannot modify test";
        /// <summary>
        /// PendingTestTimelineMessage and UnlicensedTestOnlyMessage have exact scorecard
        /// counterparts, PendingScorecardTimelineMessage and UnlicensedScorecardOnlyMessage, with
        /// only the noun changed. PENDING is in capitals in both, so keeping the two pairs alike
        /// means editing both.
        /// </summary>
        public const string PendingTestTimelineMessage = "You can only change the timeline of PENDING test";
        public const string UnlicensedTestOnlyMessage = "You can perform this operation only on unlicensed test";
        public const string AccreditationLabel = "Accreditation";
        public const string ModifyAccreditationButton = "Modify Accreditation";
        public const string ModifyBatchNoButton = "Modify Batch No";
        public const string ModifyTestTimelineButton = "Modify Test Timeline";
        public const string ModifyingTestStatus = "Modifying Test";
        public const string TestTimelineLabel = "Test Timeline";
        public const string TimelineLabel = "Timeline";
        public const string ModifyTestDurationButton = "Modify Test Duration";
        public const string DurationLabel = "Duration";
        public const string ShowButton = "Show";
        public const string CustomFilterLabel = "Custom Filter";
        public const string CandidateNotFoundMessage = "Candidate Not Found";
        public const string SuccessfulLabel = "Successful";
        public const string ValidRegNumberPrompt = "Provide a valid reg number";
        public const string TestContentUnavailableMessage = "The content of this test is no longer available. Please contact the admin.";
        public const string InvalidRequestMessage = "Invalid request";
        public const string ClientUpdatedMessage = "Client successfully updated";
        public const string TestAlreadySubmittedMessage = "This test has already been submitted";
        public const string TestSubmittedMessage = "You have successfully submitted this test";
        public const string TestNotStartedMessage = "You cannot submit a test that has not started.";
        public const string InvalidDataMessage = "Invalid data sent";
        /// <summary>
        /// SaveResultFailedMessage, SaveResultServerErrorMessage, SaveTestStateFailedMessage and
        /// LogOutServerErrorMessage all end with "Please try again.", so each asks the user to
        /// repeat the action.
        /// </summary>
        public const string SaveResultFailedMessage = "Failed to save result. Please try again.";
        public const string SaveResultServerErrorMessage = "An error occurred on the server while saving result. Please try again.";
        public const string SaveTestStateFailedMessage = "Failed to save test state. Please try again.";
        public const string LogOutServerErrorMessage = "An error occurred on the server while logging out. Please try again.";
        public const string OtherDeviceLoginMessage = "It appears you have not logged out from another device. You can either continue from that device or ask admin to log you out.";
        public const string NoPendingTestMessage = "You don't have any pending test at the moment.";
        public const string TestPostedOnlineMessage = "You test has been posted online. Use the online route to take your test.";
        public const string BusinessNameLabel = "Business Name";
        public const string BusinessAddressLabel = "Business Address";
        public const string CountryLabel = "Country";
        public const string StateLabel = "State";
        public const string RefreshIntervalLabel = "Refresh Interval";
        public const string ServerPropertiesTitle = "Server Properties";
        public const string SavingServerPropertyStatus = "Saving Server Property";
        public const string SavedSuccessfullyMessage = "Successfully Saved";
        public const string ExportedSuccessfullyMessage = "Successfully Exported";
        public const string SaveServerPropertyFailedMessage = "Failed to save server property";
        public const string SaveButton = "Save";
        public const string ClientSoftwareVersionLabel = "Client Software Version";
        public const string UpdateClientButton = "Update Client";
        public const string ConfigurationLabel = "Configuration";
        public const string LogoutButtonLabel = "Logout Button";
        public const string UserPhotoColumnLabel = "User Photo Column";
        public const string QuickViewLabel = "Quick View";
        public const string FullScreenLabel = "Full Screen";
        public const string ObtainableMarkLabel = "Obtainable Mark";
        public const string ApplyObtainableMarkToLabel = "Apply Obtainable Mark To";
        public const string MinimumTimeToSubmitLabel = "Minimum Time To Submit";
        public const string SaveSettingsFailedMessage = "Failed to save settings";
        public const string NegativeMarkLabel = "Negative Mark";
        /// <summary>
        /// These three server messages are graded by what went wrong: no response, an invalid
        /// response, or no connection at all. The first two ask for a retry and the third does not.
        /// </summary>
        public const string NoServerResponseMessage = "No response from our server. Please try again.";
        public const string InvalidServerResponseMessage = "Invalid response from our server. Please try again.";
        public const string ServerConnectionFailedMessage = "Unable to connect to our server.";
        public const string CreateNewAccountButton = "Create New Account";
        public const string NewAccountLabel = "New Account";
        public const string LinkExistingAccountButton = "Link To Existing Account";
        public const string ExistingAccountLabel = "Existing Account";
        public const string ChangePasswordButton = "Change Password";
        public const string ActiveAccountLabel = "Active Account";
        public const string NoActiveAccountLabel = "No Active Account";
        public const string PasswordLabel = "Password";
        public const string CreateButton = "Create";
        /// <summary>
        /// Refers to a token sent by email. TokenLabel and ValidateEmailTitle below carry the
        /// matching field and title words, and ValidatePasswordChangeTitle reuses the same validate
        /// wording for password changes.
        /// </summary>
        public const string ValidateEmailHint = "Validate your email with the token sent to your email address.";
        public const string ValidateEmailTitle = "Validate Email";
        public const string TokenLabel = "Token";
        public const string ValidatePasswordChangeTitle = "Validate Password Change";
        public const string BuyButton = "Buy";
        public const string TransferButton = "Transfer";
        public const string UnitLabel = "Unit";
        public const string QuantityLabel = "Quantity";
        public const string ServerNotLinkedMessage = "Your server has not been linked to any license account";
        public const string RecipientEmailLabel = "Recipient Email Address";
        public const string FilterByLicenseTypeLabel = "Filter By License Type";
        public const string FilterByDebitCreditLabel = "Filter By Debit Or Credit";
        public const string RecentTransactionsStatus = "Showing recent transactions";
        public const string LicenseTypeLabel = "License Type";
        public const string EntryTypeLabel = "Entry Type";
        public const string LicenseTransactionsTitle = "License Transactions";
        public const string TransactionsLabel = "Transactions";
        public const string RemainingLicenseLabel = "Remaining License";
        public const string DatabaseNotConnectedMessage = "You are not connected to your server database";
        public const string NoActiveLicenseAccountMessage = "No active license account";
        public const string RefreshButton = "Refresh";
        public const string RefreshLicenseButton = "Refresh License";
        public const string TestAlreadyLicensedMessage = "Test has already been licensed";
        public const string LicenseTestsLabel = "License Tests";
        public const string MakeTestOnlineButton = "Make Test Online";
        public const string MakeTestLocalButton = "Make Test Local";
        public const string DownloadOnlineResultsButton = "Download Online Test Results";
        public const string LicenseAccountPasswordPrompt = "Provide Your License Account Password";
        public const string SortLabel = "Sort";
        public const string SortOrderLabel = "Sort Order";
        public const string ScoreLabel = "Score";
        public const string DateLabel = "Date";
        public const string DetailedResultLabel = "Detailed Result";
        public const string SendEmailButton = "Send Email";
        public const string SendToUrlButton = "Send To Url";
        public const string RecentResultsLabel = "Recent Results";
        public const string RegnoResultsLabel = "Regno Results";
        public const string ResultByClassNameLabel = "Result by Class Name";
        public const string ResultByBatchNoLabel = "Result by Batch No";
        /// <summary>
        /// Gives the same instruction as the bracketed part of RegNosHint and RegNumbersHint, on
        /// its own without a field name.
        /// </summary>
        public const string SeparateEntriesHint = "Separate multiple entries by comma";
        public const string TimeSpentLabel = "Time Spent";
        public const string ScoreBySubjectLabel = "Score By Subject";
        public const string AttemptBySubjectLabel = "Attempt By Subject";
        public const string CorrectAttemptBySubjectLabel = "Correct Attempt By Subject";
        public const string CorrectAttemptLabel = "Correct Attempt";
        public const string MalpracticeCountLabel = "Malpractice Count";
        public const string MalpracticesLabel = "Malpractices";
        public const string NoResultsLabel = "No results";
        public const string NoTestResultMessage = "No test result found.";
        public const string ResultsLabel = "Results";
        public const string ResultByCandidateNameLabel = "Result By Candidate Name";
        public const string CandidateNameLabel = "Candidate Name";
        public const string NoCandidatesFoundMessage = "No Candidates Found";
        public const string FilterByCandidateNameLabel = "Filter By Candidate Name";
        public const string ExamDataUnavailableMessage = "Exam data is not available";
        public const string RecentLabel = "Recent";
        public const string RegNumbersHint = "Reg Numbers (separate multiple entries by comma)";
        /// <summary>
        /// LicensedStatus and NotLicensedStatus are in capitals, while AccreditedStatus and
        /// NotAccreditedStatus below use title case. Each pair differs only by its NOT or Not
        /// prefix, so a plain substring test for "LICENSED" matches both entries of the first pair,
        /// and one for "Accredited" matches both of the second.
        /// </summary>
        public const string LicensedStatus = "LICENSED";
        public const string NotLicensedStatus = "NOT LICENSED";
        public const string NotAccreditedStatus = "Not Accredited";
        public const string AccreditedStatus = "Accredited";
        public const string ShowByCandidateNameButton = "Show By Candidate Name";
        /// <summary>
        /// The parenthesised (s) in this text and in ShowingRecentTestsStatus lets one fixed string
        /// cover both one item and many.
        /// </summary>
        public const string ShowAllCandidatesButton = "Show All Candidate(s)";
        public const string ShowingRecentTestsStatus = "Showing Recent Test(s)";
        public const string ShowingRecentStatus = "Showing Recent";
        public const string KeywordsLabel = "Keywords";
        public const string TemplatesLabel = "Templates";
        public const string TemplateLabel = "Template";
        public const string SenderLabel = "Sender";
        public const string MessageLabel = "Message";
        public const string PreviewButton = "Preview";
        public const string SamplePreviewLabel = "Sample Preview";
        public const string TemplateNameLabel = "Template Name";
        public const string AddSmsTemplateTitle = "Add Sms Template";
        public const string EditSmsTemplateTitle = "Edit Sms Template";
        public const string DeleteSmsTemplateButton = "Delete SMS Template";
        public const string PageCountLabel = "Page Count";
        public const string SelectSmsTemplatePrompt = "Select SMS Template";
        /// <summary>
        /// Points the user to "the Create button". The caption held for that button is CreateButton
        /// ("Create"), so renaming that caption leaves this message out of step.
        /// </summary>
        public const string NoSmsTemplateMessage = "You do not have any SMS template at the moment. You need to create one before you can send SMS. Click on the Create button to go to the SMS settings page.";
        public const string NoTestsWithPhoneMessage = "No tests with phone number to send SMS";
        public const string NoCandidatesWithPhoneMessage = "No candidates with phone numbers to send SMS";
        public const string NoResultsWithPhoneMessage = "No results with phone number to send SMS";
        public const string NoResultsWithEmailMessage = "No results with email addresses";
        public const string IncludeResultByTopicLabel = "Include Result By Topic";
        public const string EmailSubjectLabel = "Email Subject";
        public const string CommandLabel = "Command";
        public const string SeatNumberLabel = "Seat Number";
        public const string IpAddressLabel = "IP Address";
        public const string RestartClientAppButton = "Restart Client App";
        public const string CloseClientAppButton = "Close Client App";
        public const string RestartClientComputerButton = "Restart Client Computer";
        public const string ShutDownClientComputerButton = "Shut Down Client Computer";
        public const string LogOutOngoingTestButton = "Log Out Ongoing Test";
        public const string SubmitOngoingTestButton = "Submit Ongoing Test";
        public const string AllClientDevicesLabel = "All Client Devices";
        public const string FilterByAllLabel = "Filter By All";
        public const string FilterByOngoingTestLabel = "Filter By Ongoing Test";
        public const string FilterByLastUserRegnoLabel = "Filter By Last User Regno";
        public const string FilterByConnectedDeviceLabel = "Filter By Connected Device";
        public const string FilterByDisconnectedDeviceLabel = "Filter By Disconnected Device";
        public const string ClientComputerLabel = "Client Computer";
        public const string ClientDeviceLabel = "Client Device";
        public const string TakeScreenShotButton = "Take Screen Shot";
        public const string StreamLiveScreenButton = "Stream Live Screen";
        public const string StreamLiveWebcamButton = "Stream Live Webcam";
        public const string DeviceNameLabel = "Device Name";
        public const string DeviceUserNameLabel = "Device User Name";
        public const string IsTestOngoingLabel = "Is Test Ongoing";
        public const string TypeLabel = "Type";
        public const string EntryDateLabel = "Entry Date";
        public const string LastUserRegnoLabel = "Last User Regno";
        public const string ShowingConnectedDevicesStatus = "Showing Connected Devices";
        public const string ShowingDisconnectedDevicesStatus = "Showing Disconnected Devices";
        public const string ShowingDevicesWithTestsStatus = "Showing Devices With Onging Tests";
        public const string ShowingDevicesByLastUsersStatus = "Showing Devices By Last Users";
        public const string ClientConnectionFailedMessage = "Unable to connect to client.";
        public const string InvalidClientResponseMessage = "Invalid response from client";
        public const string NoOngoingTestsMessage = "No ongoing tests";
        public const string NoSubmittedTestsMessage = "No submitted tests found";
        public const string NoConnectedDeviceMessage = "No connected device";
        /// <summary>
        /// The \n\n leaves a blank line between "No connected device." and the note. Apart from the
        /// note, the text matches NoConnectedDeviceMessage above.
        /// </summary>
        public const string NoConnectedDeviceShutdownMessage = "No connected device.\n\nNote: You cannot shutdown or restart a client device on server computer.";
        public const string DownloadButton = "Download";
        public const string DownloadingFileStatus = "Downloading File";
        public const string DownloadSuccessfulMessage = "Download Successful";
        public const string DownloadFailedMessage = "Download Failed";
        public const string UploadingFileStatus = "Uploading File";
        public const string UploadSuccessfulMessage = "Upload Successful";
        public const string UploadFailedMessage = "Upload Failed";
        public const string UpdatingFileStatus = "Updating File";
        public const string UpdateFailedMessage = "Update Failed";
        public const string InvalidClientAppMessage = "You selected an invalid Testcentre Client app";
        public const string ConnectingToClientDeviceStatus = "Connecting To Client Device";
        public const string HelpLabel = "Help";
        /// <summary>
        /// Uses \n\n to set the bracketed token [bank_account] apart as its own paragraph, with
        /// [phone_number] inside the final sentence. Both tokens are literal text in this constant,
        /// and nothing in this class fills them in, so they appear as written wherever the message
        /// is shown unchanged.
        /// </summary>
        public const string PaymentInstructionsMessage = "You can pay to:\n\n[bank_account]\n\nAfter payment sent your payment details and the email address of your account to [phone_number] via SMS or WhatsApp.";
        public const string DeleteCorrectionsWarningMessage = "You are about to delete all saved test corrections. You will not be able to view corrections of all submitted tests. \nDo you want to proceed?";
        public const string ClearAllCorrectionsButton = "Clear All Test Corrections";
        public const string ClearAllCameraRecordButton = "Clear All Camera Record";
        public const string ClearCameraRecordWarningMessage = "You are about to clear all camera snap shots taken during all tests. You will not be able to review web cam snap shots of candidates during tests.\nDo you want to proceed?";
        public const string CameraRecordClearedMessage = "Camera record cleared successfully!";
        public const string CorrectionsDeletedMessage = "All test corrections deleted";
        /// <summary>
        /// Asks a yes-or-no question in which Yes means removing all data.
        /// DeleteOrKeepDatabaseTitle and KeepButton below carry the keep-or-delete wording for that
        /// choice.
        /// </summary>
        public const string UninstallWarningMessage = "You are about to uninstall TestCentre. \nDo you want to delete the database and other contents? Select Yes if you want to remove all data.";
        public const string DeleteOrKeepDatabaseTitle = "Delete or Keep Database";
        public const string KeepButton = "Keep";
        public const string FromLocalPcLabel = "From Local PC";
        public const string FromOnlineContentLabel = "From Online Content";
        public const string FromTestCentreWebsiteLabel = "From TestCentre Website";
        /// <summary>
        /// Same text as FromExternalUrlLabel. Because they are separate constants, the two captions
        /// can change independently.
        /// </summary>
        public const string FromExternalUrlSourceLabel = "From External URL";
        public const string ContentNameLabel = "Content Name";
        public const string ContentCodeLabel = "Content Code";
        public const string CheckingOnlineForUpdateStatus = "Checking Online For Update";
        public const string CheckUpdateButton = "Check Update";
        public const string InstallUpdateButton = "Install Update";
        public const string NoUpdateAvailableMessage = "There is no update available for both the admin and client applications.";
        public const string PlaceholderText = "_delaupt_";
        public const string UrlLabel = "Url";
        public const string ProvideUrlPrompt = "Provide Url";
        public const string ImportCandidateFromWebsiteButton = "Import Candidate From Website";
        public const string NoUrlDataMessage = "No data is received from url";
        public const string RequestSuccessfulMessage = "Request successful";
        public const string UrlConnectionFailedMessage = "Unable to connect to url";
        public const string InvalidDataReceivedMessage = "Invalid data received";
        public const string ImportTestFromWebsiteButton = "Import Test From Website";
        public const string SubmitButton = "Submit";
        public const string AddStudyMaterialButton = "Add Study Material";
        public const string EditStudyMaterialButton = "Edit Study Material";
        public const string DeleteStudyMaterialButton = "Delete Study Material";
        public const string SelectSubjectsPrompt = "Select Subjects";
        public const string LicenseLectureSubjectLabel = "License Lecture Subject";
        public const string NoLectureContentMessage = "There is no content with lecture material.";
        public const string NoUnlicensedSubjectMessage = "There is no unlicensed subject.";
        /// <summary>
        /// Contains the composite format item {0}. For example,
        /// string.Format(UiMessages.DeleteLectureSubjectsMessage, 3) gives "You are about to delete
        /// 3 lecture subjects." followed by a new line and the question. Shown without formatting,
        /// the literal {0} appears on screen. Any literal brace added to this text would have to be
        /// doubled, or string.Format throws FormatException.
        /// </summary>
        public const string DeleteLectureSubjectsMessage = "You are about to delete {0} lecture subjects.\nDo you really want to go ahead?";
        public const string NoUnlicensedLectureSubjectMessage = "There is no unlicensed lecture subject.";
        public const string NoAssignedStudyMaterialMessage = "You do not have any study material assigned to you.";
        public const string UnlicensedStudyMaterialMessage = "You have study materials that have not been licensed. Contact the admin to resolve this.";
        public const string SetSubjectButton = "Set Subject";
        public const string CompletionLevelLabel = "Completion Level";
        public const string AverageCompletionLevelHint = "Average completion level of all class materials.";
        /// <summary>
        /// ElapsedTimeHint counts all the time the class is open, inactive periods included, while
        /// ActiveTimeHint counts only time spent interacting with materials. The two hints describe
        /// different measures and are not interchangeable.
        /// </summary>
        public const string ElapsedTimeHint = "Total elapsed time while this class is opened. This time includes inactive period.";
        public const string ActiveTimeHint = "Time spent actively interacting with class materials.";
        public const string ActiveTimeSpentLabel = "Active Time Spent";
        public const string CompletedFilesLabel = "Completed Files";
        public const string CompletedFilesHint = "Total number of files marked completed.";
        public const string CompletedTestsLabel = "Completed Tests";
        public const string CompletedTestsHint = "Total number of tests marked completed.";
        public const string FirstAttemptScoreLabel = "First Attempt Score";
        /// <summary>
        /// Both score hints count an unattempted test as 0. For example, with first attempts of 7
        /// and 5 and one test not attempted, the first-attempt sum is 7 + 5 + 0 = 12.
        /// BestAttemptScoreHint applies the same rule to each test's best attempt.
        /// </summary>
        public const string FirstAttemptScoreHint = "Sum of all first attempt scores. Unattempted test is taken as 0.";
        public const string BestAttemptScoreLabel = "Best Attempt Score";
        public const string BestAttemptScoreHint = "Sum of all best attempt scores. Unattempted test is taken as 0.";
        public const string PageViewCountLabel = "Page View Count";
        public const string PageViewCountHint = "Total number of document/pdf pages viewed.";
        public const string WatchTimeLabel = "Watch Time";
        public const string WatchTimeHint = "Total time spent watching video materials.";
        /// <summary>
        /// The three AssignedContent messages cover three separate cases: the content is gone, it
        /// has no study materials, or it lacks the selected subject.
        /// </summary>
        public const string AssignedContentUnavailableMessage = "The assigned content is no longer available.";
        public const string AssignedContentNoMaterialsMessage = "The assigned content does not have study materials.";
        public const string AssignedContentNoSubjectMessage = "The assigned content does not contain the selected subject.";
        public const string VirtualClassLabel = "Virtual Class";
        public const string RecordCandidateLabel = "Record Candidate";
        public const string DetectMalpracticeWithAiLabel = "Detect Malpractice With AI (For Online Test)";
        public const string DownloadCorrectionFromClientButton = "Download Correction From Client App";
        public const string ViewWebcamSnapshotsButton = "View Webcam Snapshots";
        public const string NoWebcamShotMessage = "No webcam shot was taken during this test";
        public const string NotificationLabel = "Notification";
        public const string NotificationsLabel = "Notifications";
        public const string ProvideInfoPrompt = "Provide Info";
        public const string DeleteNotificationsWarningMessage = "All notifications will be deleted.\nDo you want to proceed?";
        public const string DeleteNotificationsButton = "Delete Notifications";
        public const string CorrectionDownloadDeniedMessage = "You are not allowed to download correction. Kindly contact the admin.";
        public const string QuestionAnalysisLabel = "Question Analysis";
        public const string NoResultFoundMessage = "No result found";
        public const string AnalyseButton = "Analyse";
        public const string TestQuestionDataUnavailableMessage = "The test question data is no longer available. It appears it has been deleted.";
        public const string ScorecardQuestionDataUnavailableMessage = "The scorecard question data is no longer available. It appears it has been deleted.";
        public const string ExportContentButton = "Export Content";
        public const string ExportLectureContentButton = "Export Lecture Content";
        public const string ExportLectureHint = "Allows you to export lecture materials to be sent to remote candidates.";
        /// <summary>
        /// Names the client app's menu path Product-&gt;Device Id as plain text. If that menu
        /// changes, this hint has to be edited to match.
        /// </summary>
        public const string AuthorizedDeviceIdsHint = "Provide a list of authorized device Ids. You can find the device id via the menu bar of the client app: Product->Device Id. This content can be imported only in devices with the ids below.";
        public const string SaveContentPathLabel = "File Path To Save Content";
        public const string BrowseButton = "Browse";
        public const string ExpiryDateLabel = "Expiry Date";
        public const string InvalidDeviceIdMessage = "Invalid Device Id";
        public const string ScorecardLabel = "Scorecard";
        public const string UploadingScorecardStatus = "Uploading Scorecard";
        public const string SetScorecardButton = "Set Scorecard";
        public const string EditScorecardButton = "Edit Scorecard";
        public const string ScorecardTimelineLabel = "Scorecard Timeline";
        public const string ModifyingScorecardStatus = "Modifying Scorecard";
        public const string ModifyScorecardTimelineButton = "Modify Scorecard Timeline";
        public const string NoPendingScorecardMessage = "You don't have any pending scorecard at the moment.";
        public const string NoScorecardProvidedMessage = "No scorecard is provided";
        /// <summary>
        /// NoTheoryContentMessage and NoTheoryQuestionsMessage both say that scorecard work needs
        /// theory content, and the second adds that only theory questions qualify.
        /// </summary>
        public const string NoTheoryContentMessage = "There is no theory content. This operation requires that you have a theory content. Create or upload a theory content before trying again.";
        public const string LicenseScorecardsLabel = "License Scorecards";
        public const string NoScorecardsWithPhoneMessage = "No scorecards with phone number to send SMS";
        public const string CannotModifyScorecardMessage = "Cannot modify scorecard";
        public const string PendingScorecardTimelineMessage = "You can only change the timeline of PENDING scorecard";
        public const string UnlicensedScorecardOnlyMessage = "You can perform this operation only on unlicensed scorecard";
        public const string UploadingScorecardsStatus = "Uploading Scorecards";
        public const string FilterScorecardLabel = "Filter Scorecard";
        public const string NoScorecardsLabel = "No Scorecards";
        /// <summary>
        /// Identical text to ScorecardLabel above; the two are separate constants.
        /// </summary>
        public const string ScorecardTitle = "Scorecard";
        public const string NoTheoryQuestionsMessage = "There is no content with theory questions. Only theory questions can be used for scorecard.";
        public const string SetButton = "Set";
        public const string EnableScorecardUrlLabel = "Enable Scorecard Url";
        public const string ScorecardMarkDivisionLabel = "Scorecard Mark Division";
        /// <summary>
        /// Worded without naming a particular analysis, so it fits either of the two analysis
        /// labels that follow.
        /// </summary>
        public const string InsufficientAnalysisDataMessage = "You do not have enough data to compute this analysis.";
        public const string AggregateScoreAnalysisLabel = "Aggregate Score Analysis";
        public const string SubjectScoreAnalysisLabel = "Subject Score Analysis";
    }
}

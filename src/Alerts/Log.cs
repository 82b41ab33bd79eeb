/*
 * Appends one timestamped text line per call to a log file, tagging each entry with its category
 * and the name of the method that asked for it. Logger holds the directory and base file name and
 * finds the caller through the stack trace. LogWriter formats the line and opens the file in
 * append mode for each entry. The wrapper methods raise a shared frame offset before delegating,
 * and WriteEntry resets it afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace Alerts
{

    class Logger
    {
        public enum Categories { Info = 1, Warning = 2, Error = 3, Exception = 4 };

        /// <summary>
        /// Stack frame whose method name goes into the entry. A value of 1 is the direct caller of
        /// WriteEntry; the wrappers raise it to 2 so that their own caller is named instead.
        /// </summary>
        int numberOfCallsBack = 1; // (callback 0 is here)
        string logDirectory;
        string logFileName;

        #region Constructor
        public Logger(string logDirectory, string logFileName)
        {
            // Null or empty arguments fall back to table defaults. The startup entry that follows
            // is written straight from the constructor, so the name it records is the
            // constructor's.
            SetLogDirectory(string.IsNullOrEmpty(logDirectory) ? Support.StringTable.GetString55() : logDirectory);
            SetLogFileName(string.IsNullOrEmpty(logFileName) ? Support.StringTable.GetString268() : logFileName);
            WriteEntry(Categories.Info, Support.StringTable.GetString269());
        }
        #endregion
        #region Methods

        public string GetLogDirectory()
        {
            return logDirectory;
        }

        public void SetLogDirectory(string value)
        {
            logDirectory = value;
        }

        public string GetLogFileName()
        {
            return logFileName;
        }

        public void SetLogFileName(string value)
        {
            logFileName = value;
        }

        public void WriteEntry(Categories category, string message)
        {
            // This includes the name that called this method
            LogWriter.AppendEntry(new StackTrace().GetFrame(numberOfCallsBack).GetMethod().Name, category, message, GetLogDirectory(), GetLogFileName());
            // Restores the direct-call offset so that a later direct WriteEntry call is not
            // shifted by a wrapper's increment.
            numberOfCallsBack = 1;
        }

        public void WriteInfo(string message)
        {
            numberOfCallsBack++;
            WriteEntry(Categories.Info, message);
        }

        public void WriteError(string message)
        {
            numberOfCallsBack++;
            WriteEntry(Categories.Error, message);
        }

        public void WriteException(Exception e)
        {
            numberOfCallsBack++;
            WriteEntry(Categories.Exception, String.Format(Support.StringTable.GetString270(), e.Message, e.Source));
        }
        #endregion
    }

    class LogWriter
    {
        /// <summary>
        /// Adds a log to file according to header template
        /// </summary>
        static public void AppendEntry(string functionName, Logger.Categories category, string message, string logDirectory, string logFileName)
        {
            StringBuilder sb = new StringBuilder();
            // Time and date of logging
            sb.Append(DateTime.Now.ToShortDateString().ToString());
            sb.Append(Support.StringTable.GetString8());
            sb.Append(DateTime.Now.ToLongTimeString().ToString());
            sb.Append(Support.StringTable.GetString272());

            // Logging message
            sb.Append(category.ToString().PadRight(6, ' '));
            sb.Append(Support.StringTable.GetString33());
            sb.Append(functionName.PadRight(13, ' '));
            sb.Append(Support.StringTable.GetString33());
            sb.Append(message);

            // Open log file
            StreamWriter sw = new StreamWriter(logDirectory + Support.StringTable.GetString18() + getLogName(logFileName), true);

            sw.WriteLine(sb.ToString());
            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// Build the log name from its parts
        /// </summary>
        /// <param name="logFileName">Base name of the log file</param>
        private static string getLogName(string logFileName)
        {
            // DateTime.Now is passed as the second format argument, so the file name can include
            // the date or time if the table's format string uses it.
            return string.Format(Support.StringTable.GetString271(), logFileName, DateTime.Now);
        }
    }
}

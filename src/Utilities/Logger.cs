/*
 * Collects timestamped messages in memory, notifies subscribers as each one is added, and on
 * request writes them all to a new text file. AppendLogEntry stores the entry and raises
 * RaiseLogEntryAppendedEvent synchronously, giving handlers a ready-made line for display.
 * WriteLogfile later uses the fuller format that includes date and time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Configure_Fennovik_License_Server.Utilities
{
    struct LogEntry
    {
        internal DateTime EventTime { get; private set; }
        internal LogMessageType LogMessageType { get; private set; }
        internal string Message { get; private set; }
        internal string LogWindowMessage
        {
            get
            {
               // Shorter form for on-screen display, with no time: the message type, a colon and
               // the message, ending in a newline.
               return string.Format("{0}: {1}{2}", LogMessageType, Message, Environment.NewLine);
            }
        }
        internal string LogFileMessage
        {
            get
            {
                // Each formatted line already ends in a newline, so WriteLine in WriteLogfile
                // leaves a blank line between entries.
                return string.Format("{0:yyyy/MM/dd HH:mm:ss} {1}: {2}{3}", EventTime, LogMessageType, Message, Environment.NewLine);
            }
        }

        internal LogEntry(DateTime eventTime, LogMessageType logMessageType, string message)
            : this()
        {
            EventTime = eventTime;
            LogMessageType = logMessageType;
            Message = message;
        }
    }

    class Logger
    {
        private string logFileLocation_;
        private string logFileName_;

        internal IList<LogEntry> LogEntries
        {
            get
            {
                return logEntries_;
            }
        }

        IList<LogEntry> logEntries_ = new List<LogEntry>();

        internal Logger(string logFileLocation, string logFileName)
        {
            logFileLocation_ = logFileLocation;
            logFileName_ = logFileName;
        }

        internal event EventHandler<LoggerEventArgs> RaiseLogEntryAppendedEvent;

        internal void AppendLogEntry(LogMessageType logMessageType, string message)
        {
            LogEntry logEntry = new LogEntry(DateTime.Now, logMessageType, message);

            logEntries_.Add(logEntry);

            OnRaiseLogEntryAppendedEvent(new LoggerEventArgs(logEntry));

        }

        internal void WriteLogfile()
        {
            string dt = DateTime.Now.ToString("yyyyMMddHHmmss");

            try
            {
                // Adding the yyyyMMddHHmmss time to the name gives each call its own file. Two
                // calls within the same second would use the same name, and File.CreateText
                // overwrites it.
                using (TextWriter tw = File.CreateText(logFileLocation_ + "\\" + logFileName_ + dt + ".txt"))
                {
                    foreach (LogEntry logEntry in logEntries_)
                    {
                        tw.WriteLine(logEntry.LogFileMessage);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Only access-denied errors are handled here: the entries go to the clipboard as
                // text, kept there after the application exits. Other errors propagate.
                Clipboard.SetDataObject(string.Concat(logEntries_.Select(logEntry => logEntry.LogFileMessage)), true);
                Application.Exit();
            }


        }

        protected virtual void OnRaiseLogEntryAppendedEvent(LoggerEventArgs e)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null reference.
            EventHandler<LoggerEventArgs> handler = RaiseLogEntryAppendedEvent;

            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    class LoggerEventArgs : EventArgs
    {
        internal LogEntry LogEntry { get; set; }

        internal LoggerEventArgs(LogEntry logEntry)
        {
            LogEntry = logEntry;
        }
    }
}

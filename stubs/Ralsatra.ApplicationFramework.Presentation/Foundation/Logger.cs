// Stand-in for the host framework's logger: keeps every entry in memory.
using System;
using System.Collections.Generic;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ralsatra.ApplicationFramework.Foundation.Logging
{
    /// <summary>One entry the logger received.</summary>
    public class LogEntry
    {
        public LogEntry(DateTime time, RalsatraLogLevel level, RalsatraLogCategory category, string text, Exception exception)
        {
            this.Time = time;
            this.Level = level;
            this.Category = category;
            this.Text = text;
            this.Exception = exception;
        }

        public DateTime Time { get; private set; }

        public RalsatraLogLevel Level { get; private set; }

        public RalsatraLogCategory Category { get; private set; }

        public string Text { get; private set; }

        public Exception Exception { get; private set; }

        public override string ToString()
        {
            return this.Time.ToString("s") + " " + this.Level + " " + this.Category + ": " + this.Text;
        }
    }

    /// <summary>A logger that keeps its entries in memory, in the order they came.</summary>
    public class InMemoryLoggerFacade : IRalsatraLoggerFacade
    {
        private readonly List<LogEntry> entries = new List<LogEntry>();

        /// <summary>A copy of the entries logged so far.</summary>
        public IList<LogEntry> Entries
        {
            get
            {
                lock (this.entries)
                {
                    return this.entries.ToArray();
                }
            }
        }

        public void Log(RalsatraLogLevel level, RalsatraLogCategory category, RalsatraMessageBase message)
        {
            this.Add(new LogEntry(DateTime.Now, level, category, message == null ? string.Empty : message.ToString(), null));
        }

        public void Log(RalsatraLogCategory category, Exception exception)
        {
            this.Add(new LogEntry(DateTime.Now, RalsatraLogLevel.Error, category, exception == null ? string.Empty : exception.ToString(), exception));
        }

        public void Clear()
        {
            lock (this.entries)
            {
                this.entries.Clear();
            }
        }

        private void Add(LogEntry entry)
        {
            lock (this.entries)
            {
                this.entries.Add(entry);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Imagination.MagicLens.Core.Logger
{
    /// <summary>
    /// An appender is responsible for rendering a log message
    /// </summary>
    public abstract class AppenderBase : IAppender
    {
        private StringWriter stringWriter;
        private IList<IFilter> filters;
        private ILayout layout;
        /// <summary>
        /// Append locks on this object, so only one thread at a time runs filters, the layout and
        /// OnAppend.
        /// </summary>
        private object lockObject;
        /// <summary>
        /// The lock is reentrant, so a log call made from inside OnAppend on the same thread would
        /// re-enter Append. This flag makes that inner call return without output instead of
        /// recursing.
        /// </summary>
        private bool recursiveGuard;
        private bool isClosed;

        public AppenderBase(string name)
        {
            Name = name;
            stringWriter = new StringWriter();
            filters = new List<IFilter>();
            lockObject = new object();
        }

        /// <summary>
        /// Default destructor implementation to ensure that
        /// the appender is closed before disposal
        /// </summary>
        ~AppenderBase()
        {
            if (!isClosed) {
                Close();
            }
        }

        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Add a filter to the appender
        /// </summary>
        public void AddFilter(IFilter filter)
        {
            filters.Add(filter);
        }

        /// <summary>
        /// Remove a filter from the appender
        /// </summary>
        public void RemoveFilter(IFilter filter)
        {
            filters.Remove(filter);
        }

        /// <summary>
        /// Set layout for the appender
        /// </summary>
        public void SetLayout(ILayout layout)
        {
            this.layout = layout;
        }

        public void Append(LoggingEvent loggingEvent)
        {
            lock (lockObject)
            {
                // A closed appender only reports the attempt. The event is discarded.
                if (isClosed) {
                    LoggerInternal.LogLog("Attempt to append to a closed appender with the name: " + Name);
                    return;
                }

                // Avoid recursive appending
                if (recursiveGuard) {
                    return;
                }

                try
                {
                    // This is set inside the try so the finally clears it even when a filter, the
                    // layout or OnAppend throws.
                    recursiveGuard = true;

                    // Filter the event messages
                    if (!FilterEvent(loggingEvent))
                    {
                        OnAppend(loggingEvent);
                    }
                }
                catch (Exception e)
                {
                    // Exceptions from filters, the layout or OnAppend are reported and swallowed,
                    // so the manager's other appenders still get the event.
                    LoggerInternal.LogLog(string.Format("Error in the appender {0} with exception {1}", Name, e));
                }
                finally
                {
                    recursiveGuard = false;
                }
            }
        }

        /// <summary>
        /// Close method to ensure that any resources are properly cleaned.
        /// This appender is final and cannot be used after it is closed
        /// </summary>
        public void Close()
        {
            lock (this)
            {
                if (!isClosed)
                {
                    OnClose();
                    isClosed = true;
                }
            }
        }

        /// <summary>
        /// Output the logging event
        /// </summary>
        protected abstract void OnAppend(LoggingEvent loggingEvent);

        /// <summary>
        /// Release any resources held by the appender
        /// </summary>
        protected abstract void OnClose();

        /// <summary>
        /// Render the logging event
        /// </summary>
        protected string RenderLoggingEvent(LoggingEvent loggingEvent)
        {
            // One writer is reused by every call. Call this only from OnAppend, under Append's
            // lock.
            ResetStringWriter(1024, 512);

            RenderLoggingEvent(stringWriter, loggingEvent);

            return stringWriter.ToString();
        }

        
        /// <summary>
        /// Render the logging event in textual form for a message string writer
        /// Using this method avoids the creation of temporary objects
        /// </summary>
        protected void RenderLoggingEvent(TextWriter writer, LoggingEvent loggingEvent)
        {
            // With no layout set, this throws NullReferenceException, which Append catches and
            // reports.
            layout.Format(writer, loggingEvent);
        }

        /// <summary>
        /// The appender provides a string writer to append messages to
        /// This avoids creation of temporary strings
        /// </summary>
        private void ResetStringWriter(int maxCapacity, int defaultSize)
        {
            StringBuilder builder = stringWriter.GetStringBuilder();
            // Length must be cleared first, because setting Capacity below Length throws
            // ArgumentOutOfRangeException.
            builder.Length = 0;
            // For example, a buffer that grew to 4000 characters for one long message is cut back
            // to 512, so it is not kept at that size.
            if (builder.Capacity > maxCapacity) {
                builder.Capacity = defaultSize;
            }
        }

        /// <summary>
        /// This returns true when the event must be dropped. Filters run in the order they were
        /// added, and the first Accept or Deny decides. Neutral moves on to the next filter, and no
        /// filters or all Neutral means the event is appended.
        /// </summary>
        private bool FilterEvent(LoggingEvent loggingEvent)
        {
            foreach (IFilter filter in filters) {
                FilterDecision decision = filter.Decide(loggingEvent);

                switch(decision) {
                    case FilterDecision.Accept:
                        return false;

                    case FilterDecision.Deny:
                        return true;
                }
            }

            return false;
        }
    }
}

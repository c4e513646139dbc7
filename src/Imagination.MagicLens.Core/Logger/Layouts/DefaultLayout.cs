/*
 * Formats an event as a single line: timestamp, level, short logger name in brackets, a dash and
 * the message, ending with a newline. The header and footer are empty.
 */
using System.IO;

namespace Imagination.MagicLens.Core.Logger
{
    public class DefaultLayout : ILayout
    {
        public DefaultLayout()
        {
        }

        public string Footer {
            get {
                return string.Empty;
            }
        }

        public string Header {
            get {
                return string.Empty;
            }
        }

        public void Format(TextWriter writer, LoggingEvent loggingEvent)
        {
            string loggerName = loggingEvent.LoggerName;

            // Get just the name of the type from the logger name
            if (loggerName != null)
            {
                int lastPeriodIndex = loggerName.LastIndexOf(".");
                // Keeps only the text after the last period. For "A.B.Foo" the index is 3, so the
                // start is 4 and the length is 3, giving "Foo". A name with no period, or with
                // only a leading period, stays whole.
                if (lastPeriodIndex > 0) {
                    lastPeriodIndex += 1;
                    loggerName = loggerName.Substring(lastPeriodIndex, loggerName.Length - lastPeriodIndex);
                }
            }

            writer.Write(string.Format("{0:yyyy-MM-ddTHH:mm:ss,fffZ}", loggingEvent.Timestamp));

            writer.Write(" ");
            writer.Write(loggingEvent.Level);
            writer.Write(" ");
            writer.Write(string.Format("[{0}]", loggerName));
            writer.Write(" - ");
            writer.Write(loggingEvent.Message);

            writer.WriteLine();
        }
    }
}

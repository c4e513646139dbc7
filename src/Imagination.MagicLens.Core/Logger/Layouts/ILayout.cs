/*
 * Formats an event into a writer supplied by the caller, so appenders can reuse one buffer.
 */
using System.IO;

namespace Imagination.MagicLens.Core.Logger
{
    public interface ILayout
    {
        string Footer { get; }

        string Header { get; }

        void Format(TextWriter writer, LoggingEvent loggingEvent);
    }
}

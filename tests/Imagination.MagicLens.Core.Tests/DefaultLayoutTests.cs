/*
 * Checks that DefaultLayout writes one line made of the UTC timestamp, the level, the logger name
 * after its last dot in brackets, and the message. A name without a dot is used whole.
 */
using System;
using System.IO;
using Imagination.MagicLens.Core.Logger;
using Xunit;

namespace Imagination.MagicLens.Core.Tests
{
    public class DefaultLayoutTests
    {
        [Theory]
        [InlineData("Imagination.MagicLens.Lens", "Lens")]
        [InlineData("Lens", "Lens")]
        public void FormatsTimestampLevelShortNameAndMessage(string loggerName, string shortName)
        {
            LoggingEvent loggingEvent = new LoggingEvent();
            loggingEvent.LoggerName = loggerName;
            loggingEvent.Level = Level.Warn;
            loggingEvent.Message = "weak tracking";
            // The 42 ms print as ',042', a comma and three digits, before the Z.
            loggingEvent.Timestamp = new DateTime(2026, 12, 11, 9, 5, 7, 42, DateTimeKind.Utc);
            StringWriter writer = new StringWriter();

            new DefaultLayout().Format(writer, loggingEvent);

            Assert.Equal("2026-12-11T09:05:07,042Z Warn [" + shortName + "] - weak tracking" + Environment.NewLine, writer.ToString());
        }
    }
}

/*
 * Tests the appenders through a manager of the test's own. It covers how the Unity appender maps
 * levels to Debug calls, and the circular memory appender's eviction, ids and append event. It
 * also covers the first decisive filter, and how a failing appender or an append to a closed one
 * is reported on standard error while others keep working.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Imagination.MagicLens.Core.Logger;
using Xunit;

namespace Imagination.MagicLens.Core.Tests
{
    public class AppenderTests : LoggerTestBase
    {
        private class Filter : IFilter
        {
            private Func<LoggingEvent, FilterDecision> decide;

            public Filter(Func<LoggingEvent, FilterDecision> decide)
            {
                this.decide = decide;
            }

            public FilterDecision Decide(LoggingEvent loggingEvent)
            {
                return decide(loggingEvent);
            }
        }

        /// <summary>
        /// Joins standard output and error with '|' between them, strips each timestamp (four
        /// digits up to 'Z ') and turns newlines into '\n'. For example, '2026-12-11T09:05:07,042Z
        /// Info [Unity] - i' compares as 'Info [Unity] - i' on any platform.
        /// </summary>
        private static string WithoutTimestamps(ConsoleCapture console)
        {
            return Regex.Replace(console.Out + "|" + console.Error, @"\d{4}-\S+Z ", string.Empty).Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void UnityAppenderSendsEachLevelToItsDebugMethod()
        {
            Add(new UnityAppender("Unity"));
            ILogger logger = manager.GetLogger("Unity");

            using (ConsoleCapture console = new ConsoleCapture()) {
                logger.Debug("d");
                logger.Info("i", new Exception("info"));
                logger.Warn("w", new Exception("warn"));
                logger.Error("e");
                logger.Fatal("f");

                // Debug and Info go to standard output unprefixed, Warn gets 'Warning: ', and
                // Error and Fatal both get 'Error: '. Each exception is written by a separate call
                // to standard error right after its message, which is why Info's exception comes
                // first after the '|'.
                Assert.Equal("Debug [Unity] - d\nInfo [Unity] - i\n|Exception: System.Exception: info\n" +
                    "Warning: Warn [Unity] - w\nException: System.Exception: warn\n" +
                    "Error: Error [Unity] - e\nError: Fatal [Unity] - f\n", WithoutTimestamps(console));
            }
        }

        [Fact]
        public void CircularMemoryAppenderKeepsTheNewestMessagesAndNotifiesListeners()
        {
            CircularMemoryAppender memory = Add(new CircularMemoryAppender("Memory"));
            // With room for two, 'three' evicts 'one'. The ids keep counting across evictions, so
            // the survivors carry 1 and 2 rather than 0 and 1.
            memory.SetMessageCountMax(2);
            int appended = 0;
            EventHandler<EventArgs> handler = (sender, args) => appended++;
            memory.MessageAppendedHandler += handler;
            ILogger logger = manager.GetLogger("Memory");

            logger.Info("one");
            logger.Info("two");
            logger.Info("three");
            Assert.Equal(new[] { "two", "three" }, Texts(memory));
            Assert.Equal(new[] { 1, 2 }, memory.Messages.Select(m => m.Id));
            // The handler ran for all three appends, the evicting one included.
            Assert.Equal(3, appended);

            memory.MessageAppendedHandler -= handler;
            logger.Info("four");
            Assert.Equal(3, appended);

            memory.Clear();
            Assert.Equal(0, memory.MessageCount);
        }

        [Fact]
        public void FirstFilterThatAcceptsOrDeniesDecides()
        {
            CircularMemoryAppender memory = Add(new CircularMemoryAppender("Memory"));
            // The first filter accepts 'accepted' outright, so the deny filter never sees it. For
            // every other message it is neutral and the next filter decides. Once the deny filter
            // is removed, 'passed' meets only a neutral decision and is appended.
            memory.AddFilter(new Filter(e => e.Message == "accepted" ? FilterDecision.Accept : FilterDecision.Neutral));
            Filter deny = new Filter(e => FilterDecision.Deny);
            memory.AddFilter(deny);
            ILogger logger = manager.GetLogger("Filters");

            logger.Info("accepted");
            logger.Info("denied");
            memory.RemoveFilter(deny);
            logger.Info("passed");

            Assert.Equal(new[] { "accepted", "passed" }, Texts(memory));
        }

        [Fact]
        public void FailingAppenderIsReportedAndOthersStillAppend()
        {
            // Added directly rather than through Add, so it has no layout. The test expects the
            // resulting NullReferenceException to be reported through Debug.LogError while the
            // memory appender still gets the message.
            manager.AddAppender(new UnityAppender("NoLayout"));
            CircularMemoryAppender memory = Add(new CircularMemoryAppender("Memory"));

            using (ConsoleCapture console = new ConsoleCapture()) {
                manager.GetLogger("Errors").Info("delivered");

                Assert.StartsWith("Error: Error in the appender NoLayout with exception System.NullReferenceException", console.Error.ToString());
            }
            Assert.Equal(new[] { "delivered" }, Texts(memory));
        }

        [Fact]
        public void ClosedAppenderReportsTheAttemptAndAppendsNothing()
        {
            CircularMemoryAppender memory = Add(new CircularMemoryAppender("Memory"));
            // Closed before any message arrives, so the append is reported as an error naming the
            // appender and nothing is stored.
            memory.Close();

            using (ConsoleCapture console = new ConsoleCapture()) {
                manager.GetLogger("Closed").Info("after close");

                Assert.Equal("Error: Attempt to append to a closed appender with the name: Memory", console.Error.ToString().TrimEnd());
            }
            Assert.Equal(0, memory.MessageCount);
        }
    }
}

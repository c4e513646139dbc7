/*
 * Tests the manager's routing with an instance of the test's own. It covers one event reaching
 * both appenders with its exception, SetLogLevel changing loggers already handed out, one logger
 * per name, a Unity logger's GameObject reaching the output, and appenders being added once,
 * removed and looked up by type.
 */
using System;
using Imagination.MagicLens.Core.Logger;
using UnityEngine;
using ILogger = Imagination.MagicLens.Core.Logger.ILogger;
using Xunit;

namespace Imagination.MagicLens.Core.Tests
{
    public class LoggerManagerTests : LoggerTestBase
    {
        [Fact]
        public void LoggedMessageWithExceptionReachesEveryAppender()
        {
            CircularMemoryAppender memory = Add(new CircularMemoryAppender("Memory"));
            Add(new UnityAppender("Unity"));

            using (ConsoleCapture console = new ConsoleCapture()) {
                manager.GetLogger("Imagination.MagicLens.Lens").Error("Lens failed", new InvalidOperationException("no frame"));

                Assert.Contains("Error [Lens] - Lens failed", console.Error.ToString());
                // The exception comes from a separate call on standard error, after the formatted
                // message.
                Assert.Contains("Exception: System.InvalidOperationException: no frame", console.Error.ToString());
            }
            LoggerMessage message = Assert.Single(memory.Messages);
            Assert.Equal(Level.Error, message.Level);
            // The memory copy holds the layout text with the exception appended after whitespace.
            // The pattern starts at the timestamp's Z to skip the date.
            Assert.Matches(@"Z Error \[Lens\] - Lens failed\s+System.InvalidOperationException: no frame", message.Message);
        }

        [Fact]
        public void SetLogLevelDropsLowerLevelsAndUpdatesHandedOutLoggers()
        {
            CircularMemoryAppender memory = Add(new CircularMemoryAppender("Memory"));
            ILogger logger = manager.GetLogger("Levels");
            Assert.True(logger.IsDebugEnabled);

            // Raising the level turns off Debug and Info on the logger fetched earlier, while
            // Warn, Error and Fatal stay on.
            manager.SetLogLevel(Level.Warn);
            logger.Info("dropped");
            logger.Warn("kept");

            Assert.False(logger.IsInfoEnabled);
            Assert.True(logger.IsWarnEnabled && logger.IsFatalEnabled);
            Assert.Equal(new[] { "kept" }, Texts(memory));
        }

        [Fact]
        public void SameNameGivesSameLoggerAndUnityLoggerCarriesItsGameObject()
        {
            Add(new UnityAppender("Unity"));
            Assert.Same(manager.GetLogger("Named"), manager.GetLogger("Named"));

            using (ConsoleCapture console = new ConsoleCapture()) {
                manager.GetUnityLogger("Scene.Camera", new GameObject("ARCamera")).Info("tracking");

                // 'Scene.Camera' shortens to 'Camera', Info goes to standard output, and the stub
                // appends the GameObject's name in parentheses.
                Assert.EndsWith("Info [Camera] - tracking (ARCamera)", console.Out.ToString().TrimEnd());
            }
        }

        [Fact]
        public void AppendersAreAddedOnceRemovedAndFoundByType()
        {
            CircularMemoryAppender memory = Add(new CircularMemoryAppender("Memory"));
            // Adding the same appender twice must not deliver twice, so one Info leaves one
            // message.
            manager.AddAppender(memory);
            ILogger logger = manager.GetLogger("Appenders");

            logger.Info("once");
            Assert.Equal(1, memory.MessageCount);
            Assert.Same(memory, manager.GetAppender<CircularMemoryAppender>());
            Assert.Null(manager.GetAppender<UnityAppender>());

            // After removal the logger no longer reaches this appender, and a lookup by its type
            // gives null.
            manager.RemoveAppender(memory);
            logger.Info("not delivered");
            Assert.Equal(1, memory.MessageCount);
            Assert.Null(manager.GetAppender<CircularMemoryAppender>());
        }
    }
}

namespace Imagination.MagicLens.Core.Logger
{
    /// <summary>
    /// An abstract Appender interface for sending log messages to
    /// different outputs
    /// </summary>
    public interface IAppender
    {
        string Name {
            get;
        }

        /// <summary>
        /// LoggerInternal calls this for every registered appender, once per enabled event.
        /// </summary>
        void Append(LoggingEvent loggingEvent);

        void Close();
    }
}

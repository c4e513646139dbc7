using System;
using System.Collections.Generic;

namespace Imagination.MagicLens.Core.Logger
{
    public class LoggerMessage
    {
        public LoggerMessage ()
        {
        }

        public int Id { get; set; }
        public Level Level { get; set; }
        public String Message { get; set; }
    }

    /// <summary>
    /// Keeps the most recent messages in a bounded queue. Once the queue is full, each append
    /// reuses the oldest LoggerMessage instead of allocating a new one.
    /// </summary>
    public class CircularMemoryAppender : AppenderBase
    {
        private const int DefaultMessageCount = 1024;
        private int messageCountMax;
        private Queue<LoggerMessage> messages;

        /// <summary>
        /// Used as an empty argument in call to OnMessageAppend
        /// </summary>
        private EventArgs appendEventArgs;

        /// <summary>
        /// Keeps track of how many messages have been appended
        /// </summary>
        private int messageId;


        /// <summary>
        /// Message event handler.
        /// </summary>
        private event EventHandler<EventArgs> messageAppendedHandler;

        public CircularMemoryAppender (string name) : base(name)
        {
            messageCountMax = DefaultMessageCount;
            // This is only the initial capacity, because Queue does not cap its own size. The
            // limit is enforced in OnAppend.
            messages = new Queue<LoggerMessage> (messageCountMax);
            appendEventArgs = new EventArgs();
        }

        /// <summary>
        /// Register/unregister custom event handler.
        /// </summary>
        public event EventHandler<EventArgs> MessageAppendedHandler
        {
            add { AddMessageAppendedHandler(value); }
            remove { RemoveMessageAppendedHandler(value); }
        }

        /// <summary>
        /// Synchronized locks on this instance, so adding and removing handlers cannot interleave.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void AddMessageAppendedHandler(EventHandler<EventArgs> value)
        {
            messageAppendedHandler += value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void RemoveMessageAppendedHandler(EventHandler<EventArgs> value)
        {
            messageAppendedHandler -= value;
        }

        public int MessageCount { get { return messages.Count; } }

        /// <summary>
        /// A lower value does not drop stored messages. Once full, each append removes one message
        /// and adds one, so the count stays where it was.
        /// </summary>
        public void SetMessageCountMax(int messageCountMax)
        {
            this.messageCountMax = messageCountMax;
        }

        public void Clear()
        {
            messages.Clear();
        }

        /// <summary>
        /// Returns the live queue, oldest first. Appending while a caller enumerates it invalidates
        /// the enumerator. Recycled entries can change contents under a held reference.
        /// </summary>
        public IEnumerable<LoggerMessage> Messages { get { return messages; } }

        protected override void OnAppend(LoggingEvent loggingEvent)
        {
            // Create a new logging message
            LoggerMessage message;

            // If there are fewer messages than the message
            // buffer we need to initialize new ones.
            if (messages.Count < messageCountMax) {
                // Allocates only until the buffer holds messageCountMax entries. After that, the
                // dequeued oldest message is overwritten.
                message = new LoggerMessage();
            } else {
                // Otherwise a message needs to be removed from the collection.
                message = messages.Dequeue();
            }

            // Package up the incoming message, rendering the logging event directly into the message.string.
            message.Id = messageId;
            message.Level = loggingEvent.Level;
            message.Message = RenderLoggingEvent(loggingEvent);

            // Check if this logging event has an exception, if so, append the exception to the message.
            if (loggingEvent.Exception != null) {
                // The exception text goes on its own line after the rendered event.
                message.Message += "\n" + loggingEvent.Exception.ToString();
            }

            // Finally store the message and notify listeners.
            messages.Enqueue(message);

            // Inform listeners of the new message.
            OnMessageAppend(appendEventArgs);

            // Ids start at 0 and Clear does not reset them. Listeners run before the increment.
            messageId += 1;
        }

        protected override void OnClose()
        {
        }

        private void OnMessageAppend(EventArgs eventArgs)
        {
            // Copying the delegate first means a concurrent remove cannot null it between the
            // check and the call.
            EventHandler<EventArgs> handler = messageAppendedHandler;
            if (handler != null) {
                handler(this, eventArgs);
            }
        }
    }
}

/*
 * Sends each rendered log event to the Unity console, choosing the console call by level: Fatal
 * and Error go to LogError, Warn goes to LogWarning, and Debug and Info go to Log. When the event
 * carries an Exception, it is logged afterwards as a separate LogException entry.
 */
using System;
using UnityEngine;

namespace Imagination.MagicLens.Core.Logger
{
    public class UnityAppender : AppenderBase
    {
        public UnityAppender(string name) : base(name)
        {
        }

        protected override void OnAppend(LoggingEvent loggingEvent)
        {
            string message = RenderLoggingEvent(loggingEvent);
            // When present, the GameObject context is passed to the Unity call so that the console
            // entry is tied to that object. A null context falls back to the overload that takes
            // no context.
            UnityEngine.Object context = loggingEvent.Context;

            if (loggingEvent.Level == Level.Fatal || loggingEvent.Level == Level.Error) {

                if (context != null) {
                    UnityEngine.Debug.LogError(message, context);
                } else {
                    UnityEngine.Debug.LogError(message);
                }

                if (loggingEvent.Exception != null) {
                    UnityEngine.Debug.LogException(loggingEvent.Exception);
                }

            } else if (loggingEvent.Level == Level.Warn) {

                if (context != null) {
                    UnityEngine.Debug.LogWarning(message, context);
                } else {
                    UnityEngine.Debug.LogWarning(message);
                }

                if (loggingEvent.Exception != null) {
                    UnityEngine.Debug.LogException(loggingEvent.Exception);
                }

            } else {

                if (context != null) {
                    UnityEngine.Debug.Log(message, context);
                } else {
                    UnityEngine.Debug.Log(message);
                }

                if (loggingEvent.Exception != null) {
                    UnityEngine.Debug.LogException(loggingEvent.Exception);
                }

            }
      }

        protected override void OnClose()
        {
        }
    }
}

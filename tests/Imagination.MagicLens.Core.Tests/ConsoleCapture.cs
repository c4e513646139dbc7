using System;
using System.IO;
using Xunit;

// The UnityEngine stand-in writes to the console, so no two tests may share it
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Imagination.MagicLens.Core.Tests
{
    /// <summary>
    /// Captures standard output and standard error until disposed
    /// </summary>
    public class ConsoleCapture : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the original writers are saved
        /// before they are replaced.
        /// </summary>
        private TextWriter oldOut = Console.Out;
        private TextWriter oldError = Console.Error;

        public StringWriter Out { get; } = new StringWriter();
        public StringWriter Error { get; } = new StringWriter();

        public ConsoleCapture()
        {
            Console.SetOut(Out);
            Console.SetError(Error);
        }

        /// <summary>
        /// Dispose with using, or later output keeps landing in this capture.
        /// </summary>
        public void Dispose()
        {
            Console.SetOut(oldOut);
            Console.SetError(oldError);
        }
    }
}

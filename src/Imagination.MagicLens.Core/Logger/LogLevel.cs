namespace Imagination.MagicLens.Core.Logger
{
    /// <summary>
    /// The levels of logging available for the logger setup
    /// </summary>
    public enum Level
    {
        /// <summary>
        /// Declaration order is severity order. IsEnabledFor compares with &gt;=, so reordering
        /// changes which levels pass.
        /// </summary>
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}

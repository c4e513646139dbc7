/*
 * Filters vote on each event: Accept or Deny ends the chain, and Neutral defers to the next
 * filter.
 */
namespace Imagination.MagicLens.Core.Logger
{
    public enum FilterDecision
    {
        Deny = -1,
        
        Neutral = 0,

        Accept = 1
    }

    public interface IFilter
    {
        FilterDecision Decide(LoggingEvent loggingEvent);
    }
}

// Stand-in for Prism.Core's event aggregator (Prism.Events), which no package registry here
// serves. It holds only what this library calls.
namespace Prism.Events
{
    /// <summary>
    /// Base of every event that an <see cref="IEventAggregator"/> hands out.
    /// </summary>
    public abstract class EventBase
    {
    }
}

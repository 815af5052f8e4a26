// Stand-in for Prism.Core's event aggregator (Prism.Events), which no package registry here
// serves. It holds only what this library calls.
namespace Prism.Events
{
    /// <summary>
    /// Hands out the events that publishers and subscribers share.
    /// </summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}

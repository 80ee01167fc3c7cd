/*
 * A concrete AlertState that forwards its initial states, event types and cache unchanged to the
 * base.
 */
using System.Collections.Generic;

public class BundleAlertState : AlertState
{
    public BundleAlertState(
        Dictionary<string, StateEnum> inits,
        Dictionary<string, EventType> events,
        AlertStateCache cache)
        : base(inits, events, cache)
    {
    }
}

/*
 * A concrete AlertState that forwards its initial states, event types and cache unchanged to the
 * base.
 */
using System.Collections.Generic;

public class TrackAlertState : AlertState
{
    public TrackAlertState(
        Dictionary<string, StateEnum> inits,
        Dictionary<string, EventType> events,
        AlertStateCache cache)
        : base(inits, events, cache)
    {
    }
}

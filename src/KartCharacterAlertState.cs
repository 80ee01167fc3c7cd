/*
 * Three AlertState types: an abstract base shared by the kart and character alerts, and two
 * concrete subclasses, all of which forward their constructor arguments unchanged.
 */
using System.Collections.Generic;

public abstract class BaseKartCharacterAlertState : AlertState
{
    public BaseKartCharacterAlertState(
        Dictionary<string, StateEnum> inits,
        Dictionary<string, EventType> events,
        AlertStateCache cache)
        : base(inits, events, cache)
    {
    }
}

/// <summary>
/// Adds no members of its own beyond the shared base.
/// </summary>
public class CharacterAlertState : BaseKartCharacterAlertState
{
    public CharacterAlertState(
        Dictionary<string, StateEnum> inits,
        Dictionary<string, EventType> events,
        AlertStateCache cache)
        : base(inits, events, cache)
    {
    }
}

/// <summary>
/// Like CharacterAlertState, this adds nothing beyond the shared base.
/// </summary>
public class KartAlertState : BaseKartCharacterAlertState
{
    public KartAlertState(
        Dictionary<string, StateEnum> inits,
        Dictionary<string, EventType> events,
        AlertStateCache cache)
        : base(inits, events, cache)
    {
    }
}

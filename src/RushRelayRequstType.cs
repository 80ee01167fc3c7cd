/// <summary>
/// Relay request kinds: create or check-in, with -1 meaning none.
/// </summary>
public enum RushRelayRequstType
{
    RelayReqType_None = -1,
    RelayReqType_Create,
    RelayReqType_CheckIn
};

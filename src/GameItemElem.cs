/// <summary>
/// Pairs an item kind with the time it is used.
/// </summary>
public struct GameItemElem
{
	public float useTime_;
	public GameItem itemType_;
}

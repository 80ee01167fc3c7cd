/// <summary>
/// Pairs a node number with a branch number, each stored as a byte.
/// </summary>
public struct BranchIdElem
{
	public byte node_;
	public byte branch_;
}

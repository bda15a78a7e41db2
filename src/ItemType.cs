/// <summary>
/// Costume items are suits bought once; Number items are upgrades with levels.
/// </summary>
public enum ItemType
{
	Costume,
	Number
}

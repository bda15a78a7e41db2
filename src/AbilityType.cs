/// <summary>
/// Lets StatusChecker tell movement abilities from the rest.
/// </summary>
public enum AbilityType
{
    Movement,
    Other
}

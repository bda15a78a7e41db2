/// <summary>
/// Status effects StatusChecker knows. Stun blocks movement and other abilities.
/// </summary>
public enum StatusEffect
{
    Stun
}

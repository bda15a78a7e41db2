/// <summary>
/// The side an entity fights for. Attacks never hit their own side.
/// </summary>
public enum Affinity
{
    Player,
    Enemy
}

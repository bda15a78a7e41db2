/// <summary>
/// Event without arguments, e.g. an entity's death.
/// </summary>
public delegate void SimpleEvent();

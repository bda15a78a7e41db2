/// <summary>
/// Event carrying an amount, e.g. the damage taken or dealt.
/// </summary>
public delegate void NumberEvent(float amount);

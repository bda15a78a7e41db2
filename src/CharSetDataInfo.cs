/// <summary>
/// A named set of chars, one per unlocked item, for example the owned suit codes.
/// </summary>
[System.Serializable]
public class CharSetDataInfo
{
    public string name;
    public char[] data;
}

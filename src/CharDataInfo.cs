/// <summary>
/// A named single char entry, for example the code of the equipped suit.
/// </summary>
[System.Serializable]
public class CharDataInfo
{
    public string name;
    public char data;
}

/// <summary>
/// A named int entry (level, currency or record). The name doubles as its PlayerPrefs key.
/// </summary>
[System.Serializable]
public class IntDataInfo
{
    public string name;
    public int data;
    // Upper bound used by upgrade levels; other entries leave it unused.
    public int dataLimit;
}

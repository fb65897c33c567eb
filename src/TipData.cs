/// <summary>
/// One category of loading tips (a row of TipData.json): the I2 terms of its tips.
/// </summary>
[System.Serializable]
public class TipData
{
    public string Category;
    public string[] TipIdList;
}

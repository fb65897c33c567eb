namespace SsCommon.EnumStore
{
    /// <summary>
    /// Which model of the hero batsman is loaded: the young one or the veteran. The value is stored
    /// in the legend match data, so the order must not change.
    /// </summary>
    public enum TelreliaModelType
    {
        Sixteen_Years = 0,
        Thirty_Five_Years
    }
}

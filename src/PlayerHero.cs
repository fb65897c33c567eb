/// <summary>
/// Holds one public name string.
/// </summary>
public class PlayerHero
{
    public string Name;
}

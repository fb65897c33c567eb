// Stand-in for LeanTween's LeanTweenType (plug-in): the easing curves the game names; any other value eases linearly.
public enum LeanTweenType
{
    notUsed,
    linear,
    easeInQuart,
    easeOutQuart,
    easeInExpo,
    easeOutExpo
}

/// <summary>
/// A fielder's actions as seen from the outside. The fielding script reports the id of the fielding
/// animation it plays (CoreFieldingScript.FIELDINGANIM_*); these values name the ones in which the
/// fielder picks the ball up cleanly.
/// </summary>
public static class FieldingPlayer
{
    public enum FieldingAction
    {
        FIELDING_PICK_UP_1 = CoreFieldingScript.FIELDINGANIM_GROUND_COLLECT,
        FIELDING_PICK_UP_2 = CoreFieldingScript.FIELDINGANIM_CHASE_SLIDE_COLLECT,
        FIELDING_PICK_UP_3 = CoreFieldingScript.FIELDINGANIM_L_LONG_BARRIER
    }
}

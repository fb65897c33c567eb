/*
 * Forwards zone fractions and powers to the BatGrid under the current striker, rebuilding its zone
 * boxes through BatGrid.Set.
 */
using UnityEngine;

public static class CoreBattingScriptExt {
    public static void SetBatParams(this CoreBattingScript battingScript,
                                    float aMiddleZoneHeight, 
                                    float aMiddleWidth, 
                                    float aTopZone, 
                                    float aBottomZone, 
                                    float aLeftZone,
                                    float aRightZone,
                                    float aBasePower, 
                                    float aMiddlePower, 
                                    float aTopPower, 
                                    float aBottomPower,
                                    float aLeftPower,
                                    float aRightPower) {
        GameObject strikerBatsman = battingScript.GetStrikerBatsman();
        // Searches the striker object and its active descendants; only the first BatGrid found is
        // updated, and an empty result changes nothing.
        BatGrid[] batGrid = strikerBatsman.GetComponentsInChildren<BatGrid>();

        if (batGrid.Length > 0 && batGrid[0] != null) {
            // aMiddleZoneHeight feeds Set's aMiddleZone.
            batGrid[0].Set (aMiddleZoneHeight, aMiddleWidth, aTopZone, aBottomZone, aLeftZone, aRightZone, aBasePower, aMiddlePower, aTopPower, aBottomPower, aLeftPower, aRightPower);
        }
    }

}

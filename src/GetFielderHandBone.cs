/*
 * Locates named marker and bone objects anywhere under this character's hierarchy and hands them
 * out by animation index. Start runs one recursive depth-first search that stores each matching
 * descendant in a field. The lookup methods only read those fields, so they return null until
 * Start has run, or when the hierarchy has no child with the expected name. The fielding, catching
 * and wicketkeeper lookups each map an index or enum value to one stored object, and each falls
 * back to a fixed default for unmapped values. The two dislodge markers and two wicketkeeper
 * markers are shared between the catch and wicketkeeper lookups.
 */
using UnityEngine;

public class GetFielderHandBone : MonoBehaviour
{
    /// <summary>
    /// Hand and spine objects filled from children named RightHandBallPos, LeftHandBallPos and
    /// Spine_J; each stays null if no such descendant exists.
    /// </summary>
    GameObject _RhandBoneObj;
    GameObject _LhandBoneObj;
    GameObject _spineBonePostion;
    /// <summary>
    /// Catch markers returned by the integer catch lookup; shoulder_catch is reachable there only
    /// as the default.
    /// </summary>
    GameObject r_side_catch;
    GameObject high_catch;
    GameObject high_jump_catch;
    GameObject dive_forward_catch;
    GameObject dive_backward_catch;
    GameObject while_running_catch;
    GameObject high_on_boundry_catch;
    GameObject left_dive_catch;
    GameObject lower_catch;
    GameObject shoulder_catch;
    /// <summary>
    /// Fielding markers returned by GetFieldingAnimEndPos; overarm_fielding is also that method's
    /// fallback.
    /// </summary>
    GameObject overarm_fielding;
    GameObject underarm_fielding;
    GameObject slide_fielding;
    GameObject chaseback_fielding;
    GameObject touchKnee2;
    GameObject underarmflick01;
    GameObject touchKnee2Lefty;
    GameObject underarmflick01Lefty;
    /// <summary>
    /// Dislodge markers are used by both the integer catch lookup, at indices 9 and 10, and the
    /// wicketkeeper enum lookup.
    /// </summary>
    GameObject r_dislodging;
    GameObject l_dislodging;
    // Wicketkeeper
    GameObject wkLowerCatch;
    /// <summary>
    /// Filled from children whose names begin with wk_; wkLowerCatch and wk_StandAndStumping are
    /// also reachable through the integer catch lookup at indices 11 and 12.
    /// </summary>
    GameObject wkRSideCatch;
    GameObject wkLSideCatch;
    GameObject wkRMoveCatch;
    GameObject wkLMoveCatch;
    GameObject wkRWideCatch;
    GameObject wkLWideCatch;
    GameObject wkHighCatch;
    GameObject wkHighCatchL;
    GameObject wk_StandAndStumping;




    // Start is called before the first frame update
    void Start()
    {
        // Searches below this object only; the root's own name is never compared, so a marker must
        // be a child or deeper descendant.
        SetBonePositionObject(this.transform.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public GameObject GetFieldingAnimEndPos(int _fieldingAnimId)
    {
        // Ids 3 and 6 have no branch and, like negative or larger ids, fall through to
        // overarm_fielding; for example, id 5 returns touchKnee2 and id 3 returns
        // overarm_fielding. Branch order does not matter because each test is an exact equality.
        if (_fieldingAnimId == 0)
            return overarm_fielding;
        else if (_fieldingAnimId == 1)
            return underarm_fielding;
        else if (_fieldingAnimId == 4)
            return slide_fielding;
        else if (_fieldingAnimId == 2)
            return chaseback_fielding;
        else if (_fieldingAnimId == 5)
            return touchKnee2;
        else if (_fieldingAnimId == 7)
            return underarmflick01;
        else if (_fieldingAnimId == 8)
            return touchKnee2Lefty;
        else if (_fieldingAnimId == 9)
            return underarmflick01Lefty;
        else
            return overarm_fielding;
    }

    /// <summary>
    /// Returns the RightHandBallPos object cached by Start, or null before then.
    /// </summary>
    public GameObject GetBonePositionObject()
    {
        return _RhandBoneObj;
    }

    public GameObject GetLeftHandBonePositionObject()
    {
        return _LhandBoneObj;
    }

    public GameObject GetSpineBonePositionObject()
    {
        return _spineBonePostion;
    }

    /// <summary>
    /// This overload maps a catch index to a marker rather than returning the spine: 0 to 8 give
    /// the fielder catches, 9 and 10 the dislodge markers, and 11 and 12 the wicketkeeper markers.
    /// Any other value, such as 13 or -1, gives shoulder_catch.
    /// </summary>
    public GameObject GetSpineBonePositionObject(int _animIndex)
    {
        switch (_animIndex)
        {
            case 0:
                return r_side_catch;
            case 1:
                return high_catch;
            case 2:
                return high_jump_catch;
            case 3:
                return dive_forward_catch;
            case 4:
                return dive_backward_catch;
            case 5:
                return while_running_catch;
            case 6:
                return high_on_boundry_catch;
            case 7:
                return left_dive_catch;
            case 8:
                return lower_catch;
            case 9:
                return r_dislodging;
            case 10:
                return l_dislodging;
            case 11:
                return wkLowerCatch;
            case 12:
                return wk_StandAndStumping;
            default:
                return shoulder_catch;
        }
    }

    /// <summary>
    /// WK_R_SIDE_CATCH and the default both return wkRSideCatch, so an enum value without its own
    /// case still yields that marker instead of null, provided the marker was found.
    /// </summary>
    public GameObject GetWkSpineBonePositionObject(WicketKeeperScript.WK_COLLECT_ANIMS _animIndex)
    {
        switch (_animIndex)
        {
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_R_SIDE_CATCH:
                return wkRSideCatch;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_HIGH_CATCH:
                return wkHighCatch;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_HIGH_CATCH_L:
                return wkHighCatchL;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_L_SIDE_CATCH:
                return wkLSideCatch;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_L_MOVE_CATCH:
                return wkLMoveCatch;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_R_MOVE_CATCH:
                return wkRMoveCatch;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_LOW_CATCH:
                return wkLowerCatch;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_L_WIDE:
                return wkLWideCatch;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_R_WIDE:
                return wkRWideCatch;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_L_DISLODGE:
                return l_dislodging;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_R_DISLODGE:
                return r_dislodging;
            case WicketKeeperScript.WK_COLLECT_ANIMS.WK_STANDANDSTUMP:
                return wk_StandAndStumping;
            default:
                return wkRSideCatch;
        }


    }

    /// <summary>
    /// Recursive pre-order walk: each direct child's name is compared against every marker name
    /// before the walk descends into that child's own children. Comparisons are exact and
    /// case-sensitive, and the checks are independent ifs. When two descendants share a name, the
    /// one visited last overwrites the earlier one; for example, a second Spine_J in a later branch
    /// replaces the first. Fields whose names never appear keep their previous value.
    /// </summary>
    public void SetBonePositionObject(GameObject _obj)
    {
        foreach (Transform child in _obj.transform)
        {

            if (child.gameObject.name == "RightHandBallPos")
            {
                _RhandBoneObj = child.gameObject;
            }

            if (child.gameObject.name == "LeftHandBallPos")
            {
                _LhandBoneObj = child.gameObject;
            }

            if (child.gameObject.name == "Spine_J")
            {
                _spineBonePostion = child.gameObject;
            }


            if (child.gameObject.name == "Sphere_dive_forward_catch")
            {
                dive_forward_catch = child.gameObject;
            }
            if (child.gameObject.name == "Sphere_high_jump_catch")
            {
                high_jump_catch = child.gameObject;
            }
            if (child.gameObject.name == "Sphere_r_side_catch")
            {
                r_side_catch = child.gameObject;
            }
            if (child.gameObject.name == "Sphere_high_catch")
            {
                high_catch = child.gameObject;
            }
            if (child.gameObject.name == "dive_backward_sphere")
            {
                dive_backward_catch = child.gameObject;
            }
            if (child.gameObject.name == "l_dive_sphere")
            {
                left_dive_catch = child.gameObject;
            }
            if (child.gameObject.name == "lower_catch_sphere")
            {
                lower_catch = child.gameObject;
            }
            if (child.gameObject.name == "on_boundry_sphere")
            {
                high_on_boundry_catch = child.gameObject;
            }
            if (child.gameObject.name == "shoulder_catch_sphere")
            {
                shoulder_catch = child.gameObject;
            }
            if (child.gameObject.name == "whileRunning_catch_sphere")
            {
                while_running_catch = child.gameObject;
            }
            if (child.gameObject.name == "overarmfieldingsphere")
            {
                overarm_fielding = child.gameObject;
            }
            if (child.gameObject.name == "underarmfieldingsphere")
            {
                underarm_fielding = child.gameObject;
            }
            if (child.gameObject.name == "slidefieldingsphere")
            {
                slide_fielding = child.gameObject;
            }
            if (child.gameObject.name == "chasebackfieldingsphere")
            {
                chaseback_fielding = child.gameObject;
            }
            if (child.gameObject.name == "touchknee2")
            {
                touchKnee2 = child.gameObject;
            }
            if (child.gameObject.name == "underarmflick01")
            {
                underarmflick01 = child.gameObject;
            }
            if (child.gameObject.name == "touchknee2left")
            {
                touchKnee2Lefty = child.gameObject;
            }
            if (child.gameObject.name == "underarmflick01left")
            {
                underarmflick01Lefty = child.gameObject;
            }
            if (child.gameObject.name == "r_dislodge")
            {
                r_dislodging = child.gameObject;
            }
            if (child.gameObject.name == "l_dislodge")
            {
                l_dislodging = child.gameObject;
            }

            if (child.gameObject.name == "wk_lowcatch")
            {
                wkLowerCatch = child.gameObject;
            }
            if (child.gameObject.name == "wk_r_side_catch")
            {
                wkRSideCatch = child.gameObject;
            }
            if (child.gameObject.name == "wk_l_side_catch")
            {
                wkLSideCatch = child.gameObject;
            }
            if (child.gameObject.name == "wk_l_wideball")
            {
                wkLWideCatch = child.gameObject;
            }
            if (child.gameObject.name == "wk_r_wideball")
            {
                wkRWideCatch = child.gameObject;
            }
            if (child.gameObject.name == "wk_l_moving_laterally")
            {
                wkLMoveCatch = child.gameObject;
            }
            if (child.gameObject.name == "wk_r_moving_laterally")
            {
                wkRMoveCatch = child.gameObject;
            }
            if (child.gameObject.name == "wk_highcatch")
            {
                wkHighCatch = child.gameObject;
            }
            if (child.gameObject.name == "wk_highcatch_l")
            {
                wkHighCatchL = child.gameObject;
            }
            if (child.gameObject.name == "wk_standandstumping")
            {
                wk_StandAndStumping = child.gameObject;
            }


            // Recursion happens only for children that have children of their own, so leaves end
            // the descent and depth is bounded by the hierarchy's depth.
            if (child.childCount > 0)
            {
                SetBonePositionObject(child.gameObject);
            }
        }
    }

}

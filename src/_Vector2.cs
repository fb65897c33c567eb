/*
 * Extension giving the angle from one point to another in degrees, within (0, 360]: toward +x
 * gives 90, toward -y 360.
 */
using UnityEngine;
public static class _Vector2
{
    public static float AngleTo(this Vector2 this_, Vector2 to)
    {
        var direction = to - this_;
        var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        if (angle < 0) angle += 360;
        angle = 90 + angle;
        if (angle > 360) angle -= 360;
        return angle;
    }
}

using System;
using UnityEngine;

/// <summary>
/// The graphics quality level (QualitySettings, 0 to 5) and what follows from it: the costume
/// texture level and the replay render texture size. Listeners of OnQualityUpdated hear each change.
/// </summary>
public static class QualitySettingHandler
{
    public static event Action<int> OnQualityUpdated;

    private static bool sDoCheck;

    /// <summary>
    /// Setting it asks for a check of the quality against the frame rate: when the last frame ran
    /// below 80% of the target frame rate (30 when none is set), the level steps down by one. The
    /// check runs at once and the flag clears.
    /// </summary>
    public static bool DO_CHECK
    {
        get { return sDoCheck; }
        set
        {
            sDoCheck = value;
            if (sDoCheck)
            {
                CheckQuality();
            }
        }
    }

    public static void SetQualityLevel(int aLevel)
    {
        QualitySettings.SetQualityLevel(aLevel);
        if (OnQualityUpdated != null)
        {
            OnQualityUpdated(QualitySettings.GetQualityLevel());
        }
    }

    /// <summary>The costume texture level: the quality level itself (0 lowest).</summary>
    public static int CostumeLevel()
    {
        return QualitySettings.GetQualityLevel();
    }

    /// <summary>The side in pixels of the replay render texture: 256 up to level 1, 512 up to level 3, else 1024.</summary>
    public static int RTLevel()
    {
        int level = QualitySettings.GetQualityLevel();
        if (level <= 1)
        {
            return 256;
        }
        if (level <= 3)
        {
            return 512;
        }
        return 1024;
    }

    static void CheckQuality()
    {
        sDoCheck = false;
        if (Time.unscaledDeltaTime <= 0f)
        {
            return;
        }
        float frameRate = 1f / Time.unscaledDeltaTime;
        int targetFrameRate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
        int level = QualitySettings.GetQualityLevel();
        if (frameRate < targetFrameRate * 0.8f && level > 0)
        {
            SetQualityLevel(level - 1);
        }
    }
}

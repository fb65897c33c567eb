// Stand-in for UnityEngine.QualitySettings, ShadowQuality, SystemInfo, Screen, SleepTimeout and Handheld (Unity engine): a device's settings as plain values.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum ShadowQuality
    {
        Disable = 0,
        HardOnly = 1,
        All = 2
    }

    public static class QualitySettings
    {
        private static int sLevel = 3;

        static QualitySettings()
        {
            Engine.ResetHook += Clear;
        }

        public static string[] names
        {
            get { return new string[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" }; }
        }

        public static int antiAliasing;
        public static ShadowQuality shadows = ShadowQuality.All;
        public static Vector3 shadowCascade4Split = new Vector3(0.067f, 0.2f, 0.467f);

        public static int GetQualityLevel()
        {
            return sLevel;
        }

        public static void SetQualityLevel(int index)
        {
            SetQualityLevel(index, true);
        }

        /// <summary>
        /// applyExpensiveChanges is ignored here. In Unity, false leaves expensive changes such as
        /// anti-aliasing unapplied.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            sLevel = Math.Max(0, Math.Min(index, names.Length - 1));
        }

        private static void Clear()
        {
            sLevel = 3;
            antiAliasing = 0;
            shadows = ShadowQuality.All;
        }
    }

    public static class SystemInfo
    {
        private static string sDeviceId;

        // Stable for this machine and user, like a device's id: 40 hex digits.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (sDeviceId == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    sDeviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return sDeviceId;
            }
        }

        public static string deviceModel
        {
            get { return "Headless stand-in"; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }

        // In megabytes.
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        // In megabytes; there is no graphics device.
        public static int graphicsMemorySize
        {
            get { return 0; }
        }

        public static string processorType
        {
            get { return RuntimeInformation.ProcessArchitecture.ToString(); }
        }

        // In MHz; not known here.
        public static int processorFrequency
        {
            get { return 0; }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, whereas Unity reports the actual screen or window
        /// size.
        /// </summary>
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }

        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Handheld
    {
        // There is nothing to shake.
        public static void Vibrate()
        {
        }
    }
}

// Replacement for the third-party PreviewLabs.PlayerPrefs script: bools and colours
// kept through UnityEngine.PlayerPrefs (the Unity engine stand-in).
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        public static bool GetBool(string key, bool defaultValue = false)
        {
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static Color GetColor(string key, Color defaultValue)
        {
            if (!UnityEngine.PlayerPrefs.HasKey(key + ".r"))
            {
                return defaultValue;
            }
            return new Color(UnityEngine.PlayerPrefs.GetFloat(key + ".r"), UnityEngine.PlayerPrefs.GetFloat(key + ".g"),
                UnityEngine.PlayerPrefs.GetFloat(key + ".b"), UnityEngine.PlayerPrefs.GetFloat(key + ".a"));
        }

        public static void SetColor(string key, Color value)
        {
            UnityEngine.PlayerPrefs.SetFloat(key + ".r", value.r);
            UnityEngine.PlayerPrefs.SetFloat(key + ".g", value.g);
            UnityEngine.PlayerPrefs.SetFloat(key + ".b", value.b);
            UnityEngine.PlayerPrefs.SetFloat(key + ".a", value.a);
        }
    }
}

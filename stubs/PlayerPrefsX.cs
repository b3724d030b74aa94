// Small working replacement for the PlayerPrefsX helper: booleans kept as PlayerPrefs ints.
using UnityEngine;

public static class PlayerPrefsX
{
    /// <summary>True where PlayerPrefs holds 1 under the key.</summary>
    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name, 0) == 1;
    }
}

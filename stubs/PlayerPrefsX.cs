// Small working replacement for the outside helper PlayerPrefsX: only the members that the game calls.
// A bool is stored through PlayerPrefs as an int under the same key.
using UnityEngine;

public static class PlayerPrefsX {
    public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }

    public static bool GetBool(string name) { return PlayerPrefs.GetInt(name) == 1; }
}

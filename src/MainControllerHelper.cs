/*
 * Keeps the game's shared state in static fields: the dirty flag, the coin count and both volumes.
 * The last three are read from PlayerPrefs once, when the type initializes. The Update methods
 * change memory only, and values persist only through the Save methods.
 */
using UnityEngine;

public static class MainControllerHelper {
    public static bool dirty = true;
    public static int coins = PlayerPrefs.GetInt("coins", 0);
    public static float musicVolume = PlayerPrefs.GetFloat("musicVolume", 1);
    public static float soundEffectVolume = PlayerPrefs.GetFloat("soundEffectVolume", 1);

    public static void Save_Coin_Score() {
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.Save();
    }

    public static void Save_Volumes() {
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        PlayerPrefs.SetFloat("soundEffectVolume", soundEffectVolume);
        PlayerPrefs.Save();
    }

    public static void UpdateMusicVolume(float volume) => musicVolume = volume;

    public static void UpdateSoundEffectVolume(float volume) => soundEffectVolume = volume;
}

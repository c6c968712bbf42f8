/*
 * Builds the menu and game objects by hand, writes each script's private fields through
 * reflection, then runs a short console session. BuildMenu must run first: it wires the panels and
 * sliders and registers BuildGame as the "game" scene. Each load of that scene creates fresh game
 * objects and overwrites the static fields that Main and the tests read. Frames are driven by
 * fixing the time step, moving the pointer along x and sending the pointer and Update messages to
 * the cleaner.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.Console;

// The start: plays the engine's part, building the scenes and feeding the mouse and the frames.
public static class Program {
    public static Menu menu;
    public static GameObject shop, settings, characterSelection, soap, fly1, fly2, fly3;
    public static Slider musicSlider, soundEffectSlider;
    public static Clean clean;
    public static Image dirt;
    public static Transform bubbleContent;
    public static AudioSource scrubSound;

    public static void BuildMenu() {
        menu = new GameObject("Menu").AddComponent<Menu>();
        Set(menu, "Shop", shop = Hidden("Shop"));
        Set(menu, "Settings", settings = Hidden("Settings"));
        Set(menu, "CharacterSelection", characterSelection = Hidden("CharacterSelection"));
        Set(menu, "musicSlider", musicSlider = new Slider());
        // The string must be the script's exact field name; any other spelling leaves Set with no
        // field, and it throws.
        Set(menu, "soundeffectSlider", soundEffectSlider = new Slider());
        SceneManager.scenes["game"] = BuildGame;
    }

    public static void BuildGame() {
        var screen = new GameObject("Dirty screen");
        clean = screen.AddComponent<Clean>();
        scrubSound = screen.AddComponent<AudioSource>();
        var white = new Color(1, 1, 1, 1);
        Set(clean, "dirty", dirt = new Image { color = white });
        Set(clean, "Soap", soap = Hidden("Soap"));
        Set(clean, "Fly1", fly1 = new GameObject("Fly1"));
        Set(clean, "Fly2", fly2 = new GameObject("Fly2"));
        Set(clean, "Fly3", fly3 = new GameObject("Fly3"));
        Set(clean, "SoapIcon", new Image { color = white });
        Set(clean, "BubblePrefab", new GameObject("Bubble"));
        Set(clean, "CoinDropPrefab", new GameObject("CoinDrop"));
        Set(clean, "BubbleContent", bubbleContent = new GameObject("Bubbles").transform);
        Set(clean, "currentlySoapingColor", new Color(0.5f, 1, 0.5f, 1));
        // Start is sent only after every field is set, so it sees the wired objects.
        screen.SendMessage("Start");
    }

    // One frame: the pointer moves, over the dirt unless told otherwise.
    public static float Frame(int frame, string pointerMessage = "OnMouseOver") {
        // The step is a fixed 0.02 s and the pointer's x is the frame number, so two calls with
        // the same number leave the pointer still; the tests rely on this to check that dirt fades
        // only while the pointer moves.
        Time.deltaTime = 0.02f;
        Input.mousePosition = new Vector3(frame, 0, 0);
        clean.gameObject.SendMessage(pointerMessage);
        clean.gameObject.SendMessage("Update");
        return Time.deltaTime;
    }

    public static float ScrubUntilClean() {
        float seconds = 0;
        // Stops once the cleaner is destroyed, or after 1000 frames (20 s) if it never is; for
        // example, 200 frames give 4 s.
        for (int frame = 1; frame <= 1000 && !clean.gameObject.destroyed; frame++) {
            seconds += Frame(frame);
        }
        return seconds;
    }

    /// <summary>
    /// Instantiate names each copy with "(Clone)" appended, so "Bubble" counts children named
    /// "Bubble(Clone)"; only copies under the bubble container are counted.
    /// </summary>
    public static int Count(string prefab) => bubbleContent.children.Count(spawned => spawned.name == prefab + "(Clone)");

    public static bool FliesShown() => fly1.activeSelf || fly2.activeSelf || fly3.activeSelf;

    public static void Main() {
        BuildMenu();
        // The first call opens the settings panel and the second closes it, which stores the
        // volumes; the -1 defaults below show when nothing was stored.
        menu.ShowSettings();
        WriteLine($"Settings open on music {musicSlider.value}, effects {soundEffectSlider.value}");
        musicSlider.value = 0.4f;
        menu.UpdateMusicVolume();
        soundEffectSlider.value = 0.7f;
        menu.UpdateSoundEffectVolume();
        menu.ShowSettings();
        WriteLine($"Closed; stored music {PlayerPrefs.GetFloat("musicVolume", -1)}, effects {PlayerPrefs.GetFloat("soundEffectVolume", -1)}");
        menu.ShowShop();
        Write($"Shop shown {shop.activeSelf}, ");
        menu.ShowShop();
        WriteLine($"then {shop.activeSelf}");
        menu.ShowCharacterSelection();
        Write($"Character selection shown {characterSelection.activeSelf}, ");
        menu.ShowCharacterSelection();
        WriteLine($"then {characterSelection.activeSelf}");

        menu.PlayButton();
        clean.StartClean();
        WriteLine($"Game loaded, soap shown {soap.activeSelf}");
        WriteLine($"Clean after {ScrubUntilClean():0.00} s: {Count("Bubble")} bubbles, {Count("CoinDrop")} coin drops, {PlayerPrefs.GetInt("coins", 0)} coins stored");
        WriteLine($"Flies shown {FliesShown()}, soap shown {soap.activeSelf}, scrub sound at {scrubSound.volume}");

        // The first play left dirty false, so this load is expected to hide the flies and destroy
        // the cleaner.
        menu.PlayButton();
        WriteLine($"Game loaded again: flies shown {FliesShown()}, cleaner removed {clean.gameObject.destroyed}");
    }

    private static GameObject Hidden(string name) {
        var panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Sets a private instance field by name; an unknown name makes GetField return null, and
    /// SetValue then throws NullReferenceException.
    /// </summary>
    private static void Set(object script, string field, object value) {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}

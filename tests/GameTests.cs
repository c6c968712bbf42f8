/*
 * xUnit tests drive the menu and the cleaning game through Program's helpers. They check panel
 * toggling, stored volumes, scrubbing, coin saving and the already-clean case. Each test gets a
 * new instance whose constructor resets the dirty flag and coins and rebuilds the menu. The
 * volumes and PlayerPrefs entries are static and are not reset between tests.
 */
using UnityEngine;
using Xunit;
using static MainControllerHelper;
using static Program;

public class GameTests {
    public GameTests() {
        dirty = true;
        coins = 0;
        BuildMenu();
    }

    [Fact]
    public void PlayLoadsTheDirtyGameScene() {
        menu.PlayButton();
        Assert.False(dirty);
        Assert.True(FliesShown());
        Assert.False(clean.gameObject.destroyed);
    }

    [Fact]
    public void ShopAndCharacterSelectionOpenAndClose() {
        menu.ShowShop();
        menu.ShowCharacterSelection();
        Assert.True(shop.activeSelf && characterSelection.activeSelf);
        menu.ShowShop();
        menu.ShowCharacterSelection();
        Assert.False(shop.activeSelf || characterSelection.activeSelf);
    }

    [Fact]
    public void SettingsOpenOnTheStoredVolumesAndSaveThemOnClosing() {
        musicVolume = 0.3f;
        soundEffectVolume = 0.6f;
        menu.ShowSettings();
        Assert.Equal((0.3f, 0.6f), (musicSlider.value, soundEffectSlider.value));
        menu.ShowSettings();
        Assert.False(settings.activeSelf);
        Assert.Equal((0.3f, 0.6f), (PlayerPrefs.GetFloat("musicVolume", -1), PlayerPrefs.GetFloat("soundEffectVolume", -1)));
    }

    [Fact]
    public void SlidersSetTheVolumesAndTheScrubSoundPlaysAtTheSoundEffectVolume() {
        musicSlider.value = 0.4f;
        menu.UpdateMusicVolume();
        soundEffectSlider.value = 0.7f;
        menu.UpdateSoundEffectVolume();
        Assert.Equal(0.4f, musicVolume);
        menu.PlayButton();
        clean.StartClean();
        Frame(1);
        Assert.True(scrubSound.isPlaying);
        Assert.Equal(0.7f, scrubSound.volume);
    }

    [Fact]
    public void ScrubbingCleansTheScreenAndSavesTheCoinsDropped() {
        menu.PlayButton();
        clean.StartClean();
        // 4 to 4.1 s is 200 to 205 frames of 0.02 s.
        Assert.InRange(ScrubUntilClean(), 4f, 4.1f);
        Assert.Equal(16, Count("Bubble"));
        // Coins start at 0 from the constructor, so the stored count must equal the number of coin
        // drops spawned.
        Assert.Equal(Count("CoinDrop"), PlayerPrefs.GetInt("coins", -1));
        Assert.False(FliesShown() || soap.activeSelf);
        Assert.True(clean.gameObject.destroyed);
    }

    [Fact]
    public void TurningTheSoapOffHidesItAndSavesTheCoinScore() {
        menu.PlayButton();
        clean.StartClean();
        coins = 7;
        // A second call turns the soap off and must save the coins, here 7.
        clean.StartClean();
        Assert.False(soap.activeSelf);
        Assert.Equal(7, PlayerPrefs.GetInt("coins", -1));
    }

    [Fact]
    public void AnAlreadyCleanSceneHidesTheFliesAndRemovesTheCleaner() {
        dirty = false;
        menu.PlayButton();
        Assert.False(FliesShown());
        Assert.True(clean.gameObject.destroyed);
    }

    [Fact]
    public void DirtFadesOnlyWhileTheSoapIsOnAndThePointerMovesOverIt() {
        menu.PlayButton();
        // The soap is not started yet, so the pointer over the dirt leaves alpha at 1.
        Frame(1);
        Assert.Equal(1, dirt.color.a);
        clean.StartClean();
        Frame(2);
        float alpha = dirt.color.a;
        // The same frame number gives the same pointer position, so there is no fade and no scrub
        // sound.
        Frame(2);
        Assert.Equal(alpha, dirt.color.a);
        Assert.False(scrubSound.isPlaying);
        Frame(3);
        alpha = dirt.color.a;
        // The pointer moves but leaves the dirt, so nothing fades.
        Frame(4, "OnMouseExit");
        Assert.Equal(alpha, dirt.color.a);
        Assert.False(scrubSound.isPlaying);
    }
}

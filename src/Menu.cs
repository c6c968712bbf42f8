/*
 * Handles main-menu buttons: one loads the "game" scene and the others show or hide the shop,
 * settings and character-selection panels. Opening settings fills the sliders from the stored
 * volumes, and closing settings saves them. The slider callbacks send each change to the shared
 * volume handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Menu : MonoBehaviour {


    [SerializeField]
    private GameObject Shop;

    [SerializeField]
    private GameObject Settings;

    [SerializeField]
    private GameObject CharacterSelection;

    [SerializeField]
    private Slider musicSlider;

    [SerializeField]
    private Slider soundeffectSlider;

    public void PlayButton() {
        SceneManager.LoadScene("game");
    }

    public void ShowShop() {
        if (Shop.activeSelf) {
            Shop.SetActive(false);
        } else { 
            Shop.SetActive(true);
        }
    }

    public void ShowSettings()
    {
        if (Settings.activeSelf)
        {
            Settings.SetActive(false);
            // Volumes are saved only when the panel closes, not on each slider change.
            MainControllerHelper.Save_Volumes();
        }
        else {
            // Sliders are set before the panel is shown, so they open at the stored volumes.
            musicSlider.value = MainControllerHelper.musicVolume;
            soundeffectSlider.value = MainControllerHelper.soundEffectVolume;
            Settings.SetActive(true);
        }
    }

    public void ShowCharacterSelection()
    {
        if (CharacterSelection.activeSelf)
        {
            CharacterSelection.SetActive(false);
        }
        else
        {
            CharacterSelection.SetActive(true);
        }
    }

    public void UpdateMusicVolume() {
        MainControllerHelper.UpdateMusicVolume(musicSlider.value);
    }

    public void UpdateSoundEffectVolume() {
        MainControllerHelper.UpdateSoundEffectVolume(soundeffectSlider.value);
    }
}

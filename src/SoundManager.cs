using UnityEngine;
/// <summary>
/// Handles all the sound/music playback of the game, including the toggling of turning it on and off.
/// </summary>
public class SoundManager:MonoBehaviour {
    /// <summary>
    /// the main menu manager
    /// </summary>
    private MainMenu_Manager menuManager;
    /// <summary>
    /// a game object displayed when the sound status is OFF
    /// </summary>
    public GameObject offMark;
    private void OnEnable() {
        menuManager = GetComponent<MainMenu_Manager>();
        menuManager.SoundToggleEvent += new MainMenu_Manager.MainMenuEventHandler(ToggleSound);
    }

    private void OnDisable() {
        menuManager.SoundToggleEvent -= new MainMenu_Manager.MainMenuEventHandler(ToggleSound);
    }
    /// <summary>
    /// Toggle Sound method is the method used to toggle the offMark if the status of the game's sound playback is ON or OFF.
    /// </summary>
    private void ToggleSound() {
        // The off-mark and the manager flag are flipped rather than set, so they stay correct only
        // if every toggle goes through this event.
        offMark.SetActive(!offMark.activeSelf);
        menuManager.isSoundOn = !menuManager.isSoundOn;
    }
    /// <summary>
    /// The method to call when the sound(speaker) button is clicked
    /// </summary>
    public void OnSoundButtonClicked() {
        menuManager.CallEventToggleSound();
        // The saved status is read before it is written, so this stores the opposite of the
        // previous value.
        Stats.SetSoundStatus((Stats.IsSoundOn()) ? 0 : 1);
        AudioSource music = GetComponent<AudioSource>();
        // Pausing instead of stopping lets the music resume from the same position.
        if (music.isPlaying) {
            music.Pause();
        } else {
            music.Play();
        }
    }
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Handles all the details in the level selection panel. 
/// It loads the hidden, previously saved level statuses and toggles the buttons accordingly.
/// The high scores are also loaded from the values saved in the prefs. 
/// Events are also raised so that when a level is selected 
/// * The object will see that the scene is loaded, and that the level it is to update to is set.
/// * The object will also close the panel and enable the minimized UI buttons.
/// </summary>
public class LevelSelectManager:MonoBehaviour {
    /// <summary>
    /// the main menu manager
    /// </summary>
    private MainMenu_Manager menuManager;
    public Animation levelSelectPanelAnimation;
    /// <summary>
    /// the level buttons
    /// </summary>
    [Space(10)]
    public Button[] levelButtons;
    public Text[] highScoreTexts;
    private void OnEnable() {
        menuManager = GetComponent<MainMenu_Manager>();
        menuManager.LoadLevelEvent += new MainMenu_Manager.LoadLevelEventHandler(LoadLevel);
        menuManager.LoadLevelEvent += new MainMenu_Manager.LoadLevelEventHandler(UpdateCurrentLevel);
    }

    private void OnDisable() {
        menuManager.LoadLevelEvent -= new MainMenu_Manager.LoadLevelEventHandler(LoadLevel);
        menuManager.LoadLevelEvent -= new MainMenu_Manager.LoadLevelEventHandler(UpdateCurrentLevel);
    }

    /// <summary>
    /// This polls the prefs every frame so unlocks and times always match the saved data. It
    /// assumes both arrays are at least as long as levelButtons.
    /// </summary>
    private void Update() {
        int[] currentLevelStatus = Stats.GetLevelStatus();
        int[] highScores = Stats.GetHighScore();
        for (int i = 0; i < levelButtons.Length;i++) {
            levelButtons[i].interactable = currentLevelStatus[i] == 1;
            // The sentinel 1000 and anything above it display as zero. This writes only to the
            // returned array.
            if (highScores[i] >= 1000) {
                highScores[i] = 0;
            }
            int minutes = 0;
            int seconds = 0;
            // Stored times are whole seconds, e.g. 125 gives minutes 2 and seconds 5, shown as "02
            // : 05".
            if (highScores[i] >= 60) {
                minutes = highScores[i] / 60;
                seconds = highScores[i] % 60;
            } else {
                minutes = 0;
                seconds = highScores[i];
            }
            highScoreTexts[i].text = (minutes < 10 ? "0" : string.Empty) + minutes + " : "
                                    + (seconds < 10 ? "0" : string.Empty) + seconds;
        }
    }

    /// <summary>
    /// Escape runs in LateUpdate so that a panel closing this frame has already cleared its flag
    /// before QuitButtonPressed.Update checks it.
    /// </summary>
    private void LateUpdate() {
        if (Input.GetKeyDown(KeyCode.Escape) && menuManager.isLevelSelectMenuOn) {
            OnCancelButtonClicked();
        }
    }
    /// <summary>
    /// The event handler to load the specified level.
    /// * The specified level is loaded.
    /// </summary>
    /// <param name="levelId">the specified level</param>
    private void LoadLevel(int levelId) {
        // The level id doubles as the build index of the scene to load.
        SceneManager.LoadScene(levelId);
    }
    /// <summary>
    /// The event handler to save the specified level id.
    /// </summary>
    /// <param name="levelId">the current level id</param>
    private void UpdateCurrentLevel(int levelId) {
        // This handler is subscribed after LoadLevel, so it runs after the scene load has been
        // requested.
        Stats.SetCurrentLevelId(levelId);
    }
    /// <summary>
    /// The method to call when the level select panel's cancel button is clicked. This method notifies 
    /// the Main Menu Manager that the panel is closed and enables the minimized UI buttons. It also inverses the play speed of the animation 
    /// and plays the animation backwards.
    /// </summary>
    public void OnCancelButtonClicked() {
        if (menuManager != null) {
            menuManager.isLevelSelectMenuOn = false;
        }
        // Starting a clip at speed -1 from its end plays the open animation in reverse to close
        // the panel.
        levelSelectPanelAnimation["MainMenuPopup"].speed = -1;
        levelSelectPanelAnimation["MainMenuPopup"].time = levelSelectPanelAnimation["MainMenuPopup"].length;
        levelSelectPanelAnimation.Play("MainMenuPopup");

        foreach (GameObject go in menuManager.uiButtonsToEnableDisable) {
            go.SetActive(true);
        }
    }
    /// <summary>
    /// The method to call when the specified level button is clicked. 
    /// This method call the main menu manager to perform necessary actions 
    /// base on the event that a level needs to be loaded.
    /// </summary>
    /// <param name="levelId">the id of the button</param>
    public void OnLevelButtonClicked(int levelId) {
        // One event drives both the scene load and the saving of the current level id.
        menuManager.CallEventLoadLevel(levelId);
    }
}

using UnityEngine;
/// <summary>
/// Handles the confirmation of quitting the game, also moves the confirmation panel both towards the screen and away from it
/// </summary>
public class QuitButtonPressed:MonoBehaviour {
    /// <summary>
    /// the main menu manager
    /// </summary>
    private MainMenu_Manager menuManager;
    /// <summary>
    /// the animation handling the moving of retract and deploy of the confirmation panel
    /// </summary>
    public Animation confirmQuitAnimation;

    private void OnEnable() {
        menuManager = GetComponent<MainMenu_Manager>();
        menuManager.QuitGameEvent += new MainMenu_Manager.MainMenuEventHandler(OpenConfirmQuitPanel);
    }

    private void OnDisable() {
        menuManager.QuitGameEvent -= new MainMenu_Manager.MainMenuEventHandler(OpenConfirmQuitPanel);
    }

    private void Update() {
        // Escape opens the quit prompt only when no other panel is open; those panels close
        // themselves in LateUpdate.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            OnQuitButtonClicked();
        }
    }
    /// <summary>
    /// The event handler asking for opening the quit confirmation panel.
    /// </summary>
    private void OpenConfirmQuitPanel() {
        confirmQuitAnimation["MainMenuPopup"].speed = 1;
        confirmQuitAnimation["MainMenuPopup"].time = 0f;
        confirmQuitAnimation.Play("MainMenuPopup");
    }
    /// <summary>
    /// The method to call when the quit button is clicked, and when none of the other panels is opened.
    /// This method calls the menu manager to raise the quit game event.
    /// </summary>
    public void OnQuitButtonClicked() {
        // The quit prompt is refused while it or any other panel is already open, which prevents
        // stacked popups.
        if (menuManager != null && !menuManager.isQuitMenuOn
            && !menuManager.isTrainSelectMenuOn && !menuManager.isLevelSelectMenuOn
            && !menuManager.isShoppingMenuOn) { 
            menuManager.isQuitMenuOn = true;
            menuManager.CallEventQuitGame();
        }
    }
    /// <summary>
    /// The method to call when the quit confirm button is clicked
    /// </summary>
    public void OnConfirmQuitButtonClicked() {
        Application.Quit();
    }
    /// <summary>
    /// The method to call when the quit cancel button is clicked
    /// </summary>
    public void OnCancelQuitButtonClicked() {
        if (menuManager != null) {
            menuManager.isQuitMenuOn = false;
        }
        // The clip is rewound from its end at negative speed to animate the panel away.
        confirmQuitAnimation["MainMenuPopup"].speed = -1f;
        confirmQuitAnimation["MainMenuPopup"].time = confirmQuitAnimation["MainMenuPopup"].length;
        confirmQuitAnimation.Play("MainMenuPopup");
    }
}

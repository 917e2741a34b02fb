using UnityEngine;
/// <summary>
/// Handles the opening of the train selection panel when the start button is clicked, as well as closing it at the end.
/// </summary>
public class StartButtonPressed:MonoBehaviour {
    /// <summary>
    /// the main menu manager
    /// </summary>
    private MainMenu_Manager menuManager;
    public Animation trainSelectPanelAnimation;
    private void OnEnable() {
        menuManager = GetComponent<MainMenu_Manager>();
        menuManager.StartGameEvent += new MainMenu_Manager.MainMenuEventHandler(OpenTrainSelectMenu);
    }

    private void OnDisable() {
        menuManager.StartGameEvent -= new MainMenu_Manager.MainMenuEventHandler(OpenTrainSelectMenu);
    }

    private void LateUpdate() {
        if (Input.GetKeyDown(KeyCode.Escape) && menuManager.isTrainSelectMenuOn) {
            CloseTrainSelectMenu();
        }
    }
    /// <summary>
    /// The event handler to open the train selection panel. 
    /// </summary>
    private void OpenTrainSelectMenu() {
        // The flag is set before the animation plays so that Escape handling and the quit guard
        // see the panel as open at once.
        menuManager.isTrainSelectMenuOn = true;
        if (trainSelectPanelAnimation != null) {
            trainSelectPanelAnimation["MainMenuPopup"].speed = 1f;
            trainSelectPanelAnimation["MainMenuPopup"].time = 0f;
            trainSelectPanelAnimation.Play("MainMenuPopup");
        }

        // While this panel is open, the main menu buttons are hidden; closing it shows them again.
        foreach (GameObject go in menuManager.uiButtonsToEnableDisable) {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// The method that closes the train selection panel, to notify the main menu manager, and to activate the invisible objects
    /// that are to be shown.
    /// </summary>
    public void CloseTrainSelectMenu() {
        // Other panels also call this method when they replace the train panel.
        menuManager.isTrainSelectMenuOn = false;
        if (trainSelectPanelAnimation != null) {
            trainSelectPanelAnimation["MainMenuPopup"].speed = -1f;
            trainSelectPanelAnimation["MainMenuPopup"].time = trainSelectPanelAnimation["MainMenuPopup"].length;
            trainSelectPanelAnimation.Play("MainMenuPopup");
        }

        foreach (GameObject go in menuManager.uiButtonsToEnableDisable) {
            go.SetActive(true);
        }
    }

    public void OnStartButtonClicked() {
        if (menuManager != null) {
            menuManager.CallEventStartGame();
        }
    }
}

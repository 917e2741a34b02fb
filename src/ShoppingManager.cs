using UnityEngine;
/// <summary>
/// Handles the opening and closing of the item shopping panel.
/// </summary>
public class ShoppingManager:MonoBehaviour {
    /// <summary>
    /// the main menu manager
    /// </summary>
    private MainMenu_Manager menuManager;
    public Animation shoppingPanelAnimation;

    /// <summary>
    /// The manager is fetched in Start, so LateUpdate before that point would find it null.
    /// </summary>
    private void Start() {
        menuManager = GetComponent<MainMenu_Manager>();
    }

    private void LateUpdate() {
        if (Input.GetKeyDown(KeyCode.Escape) && menuManager.isShoppingMenuOn) {
            OnCloseButtonClicked();
        }
    }
    /// <summary>
    /// The method to call when the close button on the shopping panel is clicked. 
    /// An opposite animation is played, and the main menu manager is notified that the shopping panel is closed.
    /// </summary>
    public void OnCloseButtonClicked() {
        if (menuManager != null) {
            menuManager.isShoppingMenuOn = false;
        }
        shoppingPanelAnimation["MainMenuPopup"].speed = -1;
        shoppingPanelAnimation["MainMenuPopup"].time = shoppingPanelAnimation["MainMenuPopup"].length;
        shoppingPanelAnimation.Play("MainMenuPopup");
    }
    /// <summary>
    /// The method to call when the shopping button is clicked. The main menu manager is notified that the shopping panel 
    /// is open.
    /// </summary>
    public void OnShoppingButtonClicked() {
        if (menuManager != null) {
            menuManager.isShoppingMenuOn = true;
        }
        // The clip restarts from time 0 at forward speed, so reopening always plays the full
        // animation.
        shoppingPanelAnimation["MainMenuPopup"].speed = 1;
        shoppingPanelAnimation["MainMenuPopup"].time = 0f;
        shoppingPanelAnimation.Play("MainMenuPopup");
    }

}

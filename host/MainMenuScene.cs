/*
 * Mimics the engine's scene load with plain objects. Every button, text, slider and panel is a
 * child object under one root, and its components are stored in the public fields of the scripts
 * on that root. The command string is three things at once: the button's object name, its label
 * text and the key into the buttons and handlers dictionaries. Command checks the named button's
 * state, calls its handler and then runs one frame. Screen only reads the state that the scripts
 * and the engine statics hold.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The main-menu scene, built as the engine loads it: one active object holding the scripts, their public
/// fields filled with the scene's buttons, texts, sliders and panels. It runs frames, sends typed commands
/// as clicks or key presses, and prints the screen.
/// </summary>
public class MainMenuScene
{
    /// <summary>
    /// RunFrame walks the scene from this object only, so an object that is not added under it gets
    /// no Start or Update. The root is active, so each AddComponent on it sends OnEnable at once.
    /// </summary>
    public GameObject root = new GameObject("Main Menu");
    public MainMenu_Manager menuManager;
    public InitGame initGame;
    public StartButtonPressed startButtonPressed;
    public UpgradeManager upgradeManager;
    public LevelSelectManager levelSelectManager;
    public ShoppingManager shoppingManager;
    public SoundManager soundManager;
    public QuitButtonPressed quitButtonPressed;
    public Purchaser purchaser;
    public AudioSource music;
    /// <summary>
    /// Each command's button; its click goes to the handler in handlers.
    /// </summary>
    public Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    /// <summary>
    /// Has the same keys as buttons, because AddButton writes both together; so once
    /// buttons.ContainsKey passes, Command can index this dictionary safely.
    /// </summary>
    private Dictionary<string, Action> handlers = new Dictionary<string, Action>();

    public MainMenuScene() {
        // The main menu is the scene at build index 0.
        SceneManager.buildIndexAskedFor = 0;
        // The other scripts fetch the manager in OnEnable, so it comes first.
        menuManager = root.AddComponent<MainMenu_Manager>();
        initGame = root.AddComponent<InitGame>();
        startButtonPressed = root.AddComponent<StartButtonPressed>();
        upgradeManager = root.AddComponent<UpgradeManager>();
        levelSelectManager = root.AddComponent<LevelSelectManager>();
        shoppingManager = root.AddComponent<ShoppingManager>();
        soundManager = root.AddComponent<SoundManager>();
        quitButtonPressed = root.AddComponent<QuitButtonPressed>();
        purchaser = root.AddComponent<Purchaser>();
        music = root.AddComponent<AudioSource>();

        // The scripts' OnEnable has already run, so these fields were still null then. They are
        // all filled before the first RunFrame sends Start.
        Button start = AddButton(root, "start", startButtonPressed.OnStartButtonClicked);
        Button shop = AddButton(root, "shop", shoppingManager.OnShoppingButtonClicked);
        Button sound = AddButton(root, "sound", soundManager.OnSoundButtonClicked);
        Button quit = AddButton(root, "quit", quitButtonPressed.OnQuitButtonClicked);
        // Holds the same four buttons, in the same order, as objectsToPopup on the next line.
        menuManager.uiButtonsToEnableDisable = new GameObject[] { start.gameObject, shop.gameObject, sound.gameObject, quit.gameObject };
        initGame.objectsToPopup = new Animation[] { AddPopup(start.gameObject), AddPopup(shop.gameObject),
            AddPopup(sound.gameObject), AddPopup(quit.gameObject) };
        // A child of the sound button added after its label, so GetComponentInChildren<Text> on
        // the button still finds the label. Screen prints this object's state separately.
        soundManager.offMark = AddChild(sound.gameObject, "off-mark");
        soundManager.offMark.SetActive(false);

        GameObject trainPanel = AddPanel("train select");
        startButtonPressed.trainSelectPanelAnimation = trainPanel.GetComponent<Animation>();
        upgradeManager.fundsRemainingText = AddChild(trainPanel, "funds").AddComponent<Text>();
        upgradeManager.accLevelSlider = AddChild(trainPanel, "acc level").AddComponent<Slider>();
        upgradeManager.maxSpeedLevelSlider = AddChild(trainPanel, "speed level").AddComponent<Slider>();
        upgradeManager.airDragLevelSlider = AddChild(trainPanel, "drag level").AddComponent<Slider>();
        upgradeManager.fuelEffLevelSlider = AddChild(trainPanel, "fuel level").AddComponent<Slider>();
        upgradeManager.accUpgradeButton = AddButton(trainPanel, "acc", upgradeManager.OnAccUpgradeButtonClicked);
        upgradeManager.maxSpeedUpgradeButton = AddButton(trainPanel, "speed", upgradeManager.OnMaxSpeedUpgradeButtonClicked);
        upgradeManager.airDragUpgradeButton = AddButton(trainPanel, "drag", upgradeManager.OnAirDragUpgradeButtonClicked);
        upgradeManager.fuelEffUpgradeButton = AddButton(trainPanel, "fuel", upgradeManager.OnFuelEffUpgradeButtonClicked);
        upgradeManager.trainPurchaseButton = AddButton(trainPanel, "buy", upgradeManager.OnPurchaseTrainButtonClicked);
        // Looks the buttons up by the command names registered just above, so this loop must come
        // after those AddButton calls.
        foreach (string command in new string[] { "acc", "speed", "drag", "fuel", "buy" }) {
            buttons[command].gameObject.AddComponent<AudioSource>();
        }
        upgradeManager.previousButton = AddButton(trainPanel, "prev", upgradeManager.OnPreviousTrainButtonClicked);
        upgradeManager.nextButton = AddButton(trainPanel, "next", upgradeManager.OnNextTrainButtonClicked);
        upgradeManager.continueToLevelSelectButton = AddButton(trainPanel, "continue", upgradeManager.OnContinueToLevelSelectButtonPressed);

        GameObject levelPanel = AddPanel("level select");
        // One Animation object is reached from two scripts, so a clip played by either one is the
        // state both of them see.
        upgradeManager.levelSelectAnimation = levelPanel.GetComponent<Animation>();
        levelSelectManager.levelSelectPanelAnimation = levelPanel.GetComponent<Animation>();
        // The count of five also appears in Screen's loop, so both places must change together.
        levelSelectManager.levelButtons = new Button[5];
        levelSelectManager.highScoreTexts = new Text[5];
        for (int i = 0; i < 5; i++) {
            // Each pass needs a fresh local. A lambda capturing i would read it at click time,
            // when i is 5, and every button would ask for level 6.
            int levelId = i + 1;
            levelSelectManager.levelButtons[i] = AddButton(levelPanel, "level " + levelId, () => levelSelectManager.OnLevelButtonClicked(levelId));
            levelSelectManager.highScoreTexts[i] = AddChild(levelPanel, "time " + levelId).AddComponent<Text>();
        }
        // No script field holds this button; it is reachable only through buttons["cancel"].
        AddButton(levelPanel, "cancel", levelSelectManager.OnCancelButtonClicked);

        GameObject shopPanel = AddPanel("shop");
        shoppingManager.shoppingPanelAnimation = shopPanel.GetComponent<Animation>();
        purchaser.cash5mButton = AddButton(shopPanel, "cash5m", purchaser.BuyCash5m);
        purchaser.cash50mButton = AddButton(shopPanel, "cash50m", purchaser.BuyCash50m);
        purchaser.cash500mButton = AddButton(shopPanel, "cash500m", purchaser.BuyCash500m);
        purchaser.cash1bButton = AddButton(shopPanel, "cash1b", purchaser.BuyCash1b);
        purchaser.hyperloopButton = AddButton(shopPanel, "hyperloop", purchaser.BuyHyperloopTrain);
        AddButton(shopPanel, "close", shoppingManager.OnCloseButtonClicked);
        // The restore button's GameObject is stored here, not its Button component.
        initGame.restoreButtonForApple = AddButton(shopPanel, "restore", purchaser.RestorePurchases).gameObject;

        GameObject quitPanel = AddPanel("quit prompt");
        quitButtonPressed.confirmQuitAnimation = quitPanel.GetComponent<Animation>();
        AddButton(quitPanel, "yes", quitButtonPressed.OnConfirmQuitButtonClicked);
        AddButton(quitPanel, "no", quitButtonPressed.OnCancelQuitButtonClicked);
    }

    /// <summary>
    /// Only the parent's list records the link; the child keeps no parent reference. A new object
    /// starts active.
    /// </summary>
    private static GameObject AddChild(GameObject parent, string name) {
        GameObject child = new GameObject(name);
        parent.children.Add(child);
        return child;
    }

    // The popup clip's art is not here: each Animation gets the blank placeholder.
    private static Animation AddPopup(GameObject gameObject) {
        Animation animation = gameObject.AddComponent<Animation>();
        // Each popup Animation gets a state named MainMenuPopup, with speed 1 and time 0.
        animation.AddClip(new AnimationClip(), "MainMenuPopup");
        return animation;
    }

    /// <summary>
    /// Panels stay active objects. Whether a panel is open is read from the menu manager's flags,
    /// not from the object.
    /// </summary>
    private GameObject AddPanel(string name) {
        GameObject panel = AddChild(root, name);
        AddPopup(panel);
        return panel;
    }

    // A button with its label in a child Text, as the UI lays it out.
    private Button AddButton(GameObject parent, string command, Action handler) {
        GameObject gameObject = AddChild(parent, command);
        Button button = gameObject.AddComponent<Button>();
        AddChild(gameObject, "label").AddComponent<Text>().text = command;
        // A repeated command replaces the earlier button and handler, so the names here must all
        // be distinct.
        buttons[command] = button;
        handlers[command] = handler;
        return button;
    }

    public void RunFrame() {
        PlayerLoop.RunFrame(root);
    }

    /// <summary>
    /// Sends a command, a click or the Escape key, then runs one frame. A click reaches its handler only
    /// where its button is active and interactable; otherwise this says why it did not.
    /// </summary>
    public string Command(string command) {
        // Stays null when the command was accepted; Program prints the text only when it is not
        // null.
        string refused = null;
        if (command == "esc") {
            // Set before the frame so that Update sees GetKeyDown true. The frame then clears the
            // key.
            Input.PressKey(KeyCode.Escape);
        } else if (!buttons.ContainsKey(command)) {
            refused = "unknown command: " + command;
        } else if (!buttons[command].gameObject.activeSelf) {
            refused = command + ": the button is hidden";
        } else if (!buttons[command].interactable) {
            refused = command + ": the button is not interactable";
        } else {
            // Runs before the frame, so the handler's changes are in place for that frame's Start,
            // Update and LateUpdate.
            handlers[command]();
        }
        // Runs even when the command was refused, so an unknown or blocked command still advances
        // one frame.
        RunFrame();
        return refused;
    }

    /// <summary>
    /// What the screen shows: the texts as the scripts set them, the sliders, which buttons are shown and
    /// interactable, the off-mark, the open panels, the music and any scene asked for.
    /// </summary>
    public string Screen() {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine("menu: " + Show("start", "shop", "sound", "quit") + " off-mark " + (soundManager.offMark.activeSelf ? "shown" : "hidden"));
        // Newlines in the funds text are turned into spaces, which keeps the screen at one line
        // per section.
        screen.AppendLine("train: " + upgradeManager.fundsRemainingText.text.Replace("\n", " ") + " " + Show("prev", "next", "buy", "continue"));
        screen.AppendLine("upgrades: " + Show("acc") + " level " + upgradeManager.accLevelSlider.value + ", " + Show("speed") + " level "
            + upgradeManager.maxSpeedLevelSlider.value + ", " + Show("drag") + " level " + upgradeManager.airDragLevelSlider.value + ", "
            + Show("fuel") + " level " + upgradeManager.fuelEffLevelSlider.value);
        screen.Append("levels:");
        for (int i = 0; i < 5; i++) {
            screen.Append(" " + Show("level " + (i + 1)) + " " + levelSelectManager.highScoreTexts[i].text);
        }
        screen.AppendLine(" " + Show("cancel"));
        screen.AppendLine("shop: " + Show("cash5m", "cash50m", "cash500m", "cash1b", "hyperloop", "close", "restore"));
        screen.AppendLine("quit prompt: " + Show("yes", "no"));
        List<string> open = new List<string>();
        // Open panels come from the manager's four flags; neither the panel objects nor their
        // animations are consulted.
        if (menuManager.isTrainSelectMenuOn) {
            open.Add("train select");
        }
        if (menuManager.isLevelSelectMenuOn) {
            open.Add("level select");
        }
        if (menuManager.isShoppingMenuOn) {
            open.Add("shop");
        }
        if (menuManager.isQuitMenuOn) {
            open.Add("quit prompt");
        }
        screen.AppendLine("open panels: " + (open.Count == 0 ? "none" : string.Join(", ", open)));
        screen.AppendLine("music: " + (music.isPlaying ? "playing" : "not playing"));
        // Reset to 0 when the scene is constructed, so any other value means a script called
        // LoadScene. For example, LoadScene(3) adds "scene asked for: 3".
        if (SceneManager.buildIndexAskedFor != 0) {
            screen.AppendLine("scene asked for: " + SceneManager.buildIndexAskedFor);
        }
        return screen.ToString();
    }

    // [command "text the scripts set" hidden|off]
    private string Show(params string[] commands) {
        List<string> shown = new List<string>();
        foreach (string command in commands) {
            Button button = buttons[command];
            // Finds the label child, because the button's own object carries no Text.
            string text = button.GetComponentInChildren<Text>().text;
            // For start, an unchanged label on an active, interactable button prints "[start]". A
            // label the scripts set to X on a non-interactable button prints "[start "X" off]",
            // and hidden takes precedence over off.
            shown.Add("[" + command + (text == command ? "" : " \"" + text + "\"")
                + (!button.gameObject.activeSelf ? " hidden" : button.interactable ? "" : " off") + "]");
        }
        return string.Join(" ", shown);
    }
}

using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// This script handles all the details of the train upgrade manager, mainly in the train selection panel.
/// It handles the all the purchase and upgrades of the trains, and communicates with the saved user data.
/// It also disables the switching to the previous train when the first train is on display, and to the next train when
/// the last train (train 4) is on display.
/// </summary>
public class UpgradeManager:MonoBehaviour {
    /// <summary>
    /// the main menu manager
    /// </summary>
    private MainMenu_Manager menuManager;
    /// <summary>
    /// The text display of funds	
    /// </summary>
    public Text fundsRemainingText;
    /// <summary>
    /// The slider for accelerator levels
    /// </summary>
    [Space(10)]
    public Slider accLevelSlider;
    /// <summary>
    /// the slider for max speed levels
    /// </summary>
    public Slider maxSpeedLevelSlider;
    /// <summary>
    /// the slider for air drag levels
    /// </summary>
    public Slider airDragLevelSlider;
    /// <summary>
    /// the slider for fuel efficiency levels
    /// </summary>
    public Slider fuelEffLevelSlider;
    /// <summary>
    /// The accelerator upgrade button
    /// </summary>
    [Space(10)]
    public Button accUpgradeButton;
    /// <summary>
    /// The max speed upgrade button
    /// </summary>
    public Button maxSpeedUpgradeButton;
    /// <summary>
    /// The air drag upgrade button
    /// </summary>
    public Button airDragUpgradeButton;
    /// <summary>
    /// The fuel efficiency upgrade button
    /// </summary>
    public Button fuelEffUpgradeButton;
    /// <summary>
    /// The default upgrade costs
    /// </summary>
    private int[] upgradeCosts = new int[] { 0, 500000, 1000000, 5000000, 7000000,
    10000000};
    /// <summary>
    /// The default train costs
    /// </summary>
    private int[] trainCosts = new int[] { 0, 3500000, 15000000, 0 };
    /// <summary>
    /// The accelerator values at each level
    /// </summary>
    private int[] accUpgradeValues = new int[] { 0, 5, 10, 20, 30, 50 };
    /// <summary>
    /// the air drag values at each level
    /// </summary>
    private int[] airDragUpgradeValues = new int[] { 0, 10, 8, 6, 4, 2 };
    /// <summary>
    /// the fuel efficiency values at each level
    /// </summary>
    private int[] fuelEffUpgradeValues = new int[] { 0, 20, 15, 10, 5, 2 };
    /// <summary>
    /// the max speed values at each lvel. Each train has a different set of values.
    /// </summary>
    private int[,] maxSpeedUpgradeValues =
        new int[,] {
            { 0, 80,90,105,125,150 },
            { 0, 140, 160, 190, 230, 280},
            { 0, 270, 300, 360, 450, 570}
        };
    [Space(10)]
    public Button trainPurchaseButton;
    public Button previousButton;
    public Button nextButton;
    [Space(10)]
    public Button continueToLevelSelectButton;
    public Animation levelSelectAnimation;

    private void OnEnable() {
        menuManager = GetComponent<MainMenu_Manager>();
        menuManager.StatsChangedEvent += new MainMenu_Manager.StatsChangeEventHandler(UpdateTrainUi);
    }

    private void OnDisable() {
        menuManager.StatsChangedEvent -= new MainMenu_Manager.StatsChangeEventHandler(UpdateTrainUi);
    }
    /// <summary>
    /// The event handler that updates the train ui. 
    /// </summary>
    /// <param name="lastStats">The latest stats after updating</param>
    /// <param name="money">The current money</param>
    private void UpdateTrainUi(Stats lastStats, int money) {
        // Train ids run from 1 to 4, and the cost arrays and max speed rows are indexed by trainId
        // - 1.
        int trainId = lastStats.trainId;

        // "#,##0" adds group separators, e.g. 3500000 is shown as $3,500,000.
        fundsRemainingText.text = "Funds:\n<color=green>$"+money.ToString("#,##0")+"</color>";
        int accLevel = lastStats.accelerationLevel;
        int maxSpeedLevel = lastStats.maxSpeedLevel;
        int airDragLevel = lastStats.airDragLevel;
        int fuelEffLevel = lastStats.fuelEfficiencyLevel;

        accLevelSlider.value = accLevel;
        maxSpeedLevelSlider.value = maxSpeedLevel;
        airDragLevelSlider.value = airDragLevel;
        fuelEffLevelSlider.value = fuelEffLevel;

        // Level 5 is the maximum; upgradeCosts[level] is the price of moving from that level to
        // the next.
        if (accLevel < 5) {
            // Upgrades stay locked until the train has been bought and the player has enough
            // money.
            if (lastStats.trainBought == 0 || money < upgradeCosts[lastStats.accelerationLevel]) {
                accUpgradeButton.interactable = false;
            } else {
                accUpgradeButton.interactable = true;
            }
            accUpgradeButton.GetComponentInChildren<Text>().text = "$"+upgradeCosts[accLevel].ToString("#,##0");
        } else {
            accUpgradeButton.GetComponentInChildren<Text>().text = "Sold Out!";
            accUpgradeButton.interactable = false;
        }

        if (maxSpeedLevel < 5) {
            if (lastStats.trainBought == 0 || money < upgradeCosts[lastStats.maxSpeedLevel]) {
                maxSpeedUpgradeButton.interactable = false;
            } else {
                maxSpeedUpgradeButton.interactable = true;
            }
            maxSpeedUpgradeButton.GetComponentInChildren<Text>().text = "$" + upgradeCosts[maxSpeedLevel].ToString("#,##0");
        } else {
            maxSpeedUpgradeButton.GetComponentInChildren<Text>().text = "Sold Out!";
            maxSpeedUpgradeButton.interactable = false;
        }

        if (airDragLevel < 5) {
            if (lastStats.trainBought == 0 || money < upgradeCosts[lastStats.airDragLevel]) {
                airDragUpgradeButton.interactable = false;
            } else {
                airDragUpgradeButton.interactable = true;
            }
            airDragUpgradeButton.GetComponentInChildren<Text>().text = "$" + upgradeCosts[airDragLevel].ToString("#,##0");
        } else {
            airDragUpgradeButton.GetComponentInChildren<Text>().text = "Sold Out!";
            airDragUpgradeButton.interactable = false;
        }

        if (fuelEffLevel < 5) {
            if (lastStats.trainBought == 0 || money < upgradeCosts[lastStats.fuelEfficiencyLevel]) {
                fuelEffUpgradeButton.interactable = false;
            } else {
                fuelEffUpgradeButton.interactable = true;
            }
            fuelEffUpgradeButton.GetComponentInChildren<Text>().text = "$" + upgradeCosts[fuelEffLevel].ToString("#,##0");
        } else {
            fuelEffUpgradeButton.GetComponentInChildren<Text>().text = "Sold Out!";
            fuelEffUpgradeButton.interactable = false;
        }

        if (lastStats.trainBought == 1) {
            trainPurchaseButton.interactable = false;
            trainPurchaseButton.GetComponentInChildren<Text>().text = "Sold!";
        } else if(trainId == 4){
            trainPurchaseButton.interactable = true;
            trainPurchaseButton.GetComponentInChildren<Text>().text = "Buy in Shop";
        } else {
            trainPurchaseButton.interactable = true;
            trainPurchaseButton.GetComponentInChildren<Text>().text = "$" + trainCosts[trainId - 1].ToString("#,##0");
            if (money < trainCosts[trainId-1]) {
                trainPurchaseButton.interactable = false;
            } else {
                trainPurchaseButton.interactable = true;
            }
        }

        // Paging is clamped to trains 1 through 4.
        if (trainId == 1) {
            nextButton.interactable = true;
            previousButton.interactable = false;
        } else if(trainId == 4){
            nextButton.interactable = false;
            previousButton.interactable = true;
        } else {
            previousButton.interactable = true;
            nextButton.interactable = true;
        }

        if (lastStats.trainBought == 1) {
            continueToLevelSelectButton.interactable = true;
        } else {
            continueToLevelSelectButton.interactable = false;
        }
    }
    /// <summary>
    /// The method to call when the next train button is clicked.
    /// </summary>
    public void OnNextTrainButtonClicked() {
        // The current train comes from the prefs; raising the event saves the next train and
        // refreshes the UI.
        if (Stats.GetLastTrainId() != 4) {
            Stats stats = Stats.GetFromPlayerPrefs(Stats.GetLastTrainId() + 1);
            menuManager.CallEventStatsChanged(stats, Stats.GetMoney());
        }
    }
    /// <summary>
    /// The method to call when the previous button is clicked.
    /// </summary>
    public void OnPreviousTrainButtonClicked() {
        if (Stats.GetLastTrainId() != 1) {
            Stats stats = Stats.GetFromPlayerPrefs(Stats.GetLastTrainId() - 1);
            menuManager.CallEventStatsChanged(stats, Stats.GetMoney());
        }
    }
    /// <summary>
    /// The method to call when the purchase train button is clicked.
    /// </summary>
    public void OnPurchaseTrainButtonClicked() {
        Stats stats = Stats.GetFromPlayerPrefs(Stats.GetLastTrainId());
        if (stats.trainBought == 0) {
            // Train 4 closes the train panel and opens the shop instead of spending money.
            if (stats.trainId == 4) {//for train 4 because it needs to be unlocked in the shop
                GetComponent<StartButtonPressed>().CloseTrainSelectMenu();
                GetComponent<ShoppingManager>().OnShoppingButtonClicked();
            } else {
                // For example, train 2 costs 3,500,000 and train 3 costs 15,000,000.
                int cost = trainCosts[stats.trainId - 1];
                if (Stats.GetMoney() >= cost) {
                    int restMoney = Stats.GetMoney() - cost;
                    if (Stats.IsSoundOn()) {
                        trainPurchaseButton.GetComponent<AudioSource>().Play();
                    }
                    stats.trainBought = 1;
                    // The money is deducted only through the event, which saves both the stats and
                    // the remaining funds.
                    menuManager.CallEventStatsChanged(stats, restMoney);
                }
            }
            
        } 
    }
    /// <summary>
    /// The method to call when the acceleration upgrade button is called.
    /// </summary>
    public void OnAccUpgradeButtonClicked() {
        Stats stats = Stats.GetFromPlayerPrefs(Stats.GetLastTrainId());
        if (stats.trainBought == 1 && stats.accelerationLevel < 5) {
            // The cost is read at the current level, and the value is read after the increment;
            // e.g. level 0 costs 0 and gives acceleration 5.
            int cost = upgradeCosts[stats.accelerationLevel];
            int currentMoney = Stats.GetMoney();
            if (currentMoney >= cost) {
                int restMoney = currentMoney - cost;
                if (Stats.IsSoundOn()) {
                    accUpgradeButton.GetComponent<AudioSource>().Play();
                }
                stats.accelerationLevel++;
                stats.acceleration = accUpgradeValues[stats.accelerationLevel];
                menuManager.CallEventStatsChanged(stats, restMoney);
            }
        }
    }
    /// <summary>
    /// The method to call when the max speed upgrade button is called.
    /// </summary>
    public void OnMaxSpeedUpgradeButtonClicked() {
        Stats stats = Stats.GetFromPlayerPrefs(Stats.GetLastTrainId());
        if (stats.trainBought == 1 && stats.maxSpeedLevel < 5) {
            int cost = upgradeCosts[stats.maxSpeedLevel];
            int currentMoney = Stats.GetMoney();
            if (currentMoney >= cost) {
                int restMoney = currentMoney - cost;
                if (Stats.IsSoundOn()) {
                    maxSpeedUpgradeButton.GetComponent<AudioSource>().Play();
                }
                stats.maxSpeedLevel++;
                // Max speed depends on the train, e.g. train 2 going to level 2 gets 160.
                stats.maxSpeed = maxSpeedUpgradeValues[stats.trainId-1,stats.maxSpeedLevel];
                menuManager.CallEventStatsChanged(stats, restMoney);
            }
        }
    }
    /// <summary>
    /// The method to call when the air drag upgrade button is called.
    /// </summary>
    public void OnAirDragUpgradeButtonClicked() {
        Stats stats = Stats.GetFromPlayerPrefs(Stats.GetLastTrainId());
        if (stats.trainBought == 1 && stats.airDragLevel < 5) {
            int cost = upgradeCosts[stats.airDragLevel];
            int currentMoney = Stats.GetMoney();
            if (currentMoney >= cost) {
                int restMoney = currentMoney - cost;
                if (Stats.IsSoundOn()) {
                    airDragUpgradeButton.GetComponent<AudioSource>().Play();
                }
                stats.airDragLevel++;
                // Lower drag is better: the values fall from 10 to 2 as the level rises.
                stats.airDrag = airDragUpgradeValues[stats.airDragLevel];
                menuManager.CallEventStatsChanged(stats, restMoney);
            }
        }
    }
    /// <summary>
    /// The method to call when the fuel efficiency upgrade button is called.
    /// </summary>
    public void OnFuelEffUpgradeButtonClicked() {
        Stats stats = Stats.GetFromPlayerPrefs(Stats.GetLastTrainId());
        if (stats.trainBought == 1 && stats.fuelEfficiencyLevel < 5) {
            int cost = upgradeCosts[stats.fuelEfficiencyLevel];
            int currentMoney = Stats.GetMoney();
            if (currentMoney >= cost) {
                int restMoney = currentMoney - cost;
                if (Stats.IsSoundOn()) {
                    fuelEffUpgradeButton.GetComponent<AudioSource>().Play();
                }
                stats.fuelEfficiencyLevel++;
                // The fuel value falls from 20 to 2 as the level rises.
                stats.fuelEfficiency = fuelEffUpgradeValues[stats.fuelEfficiencyLevel];
                menuManager.CallEventStatsChanged(stats, restMoney);
            }
        }
    }

    /// <summary>
    /// Continuing is allowed only for a bought train; it closes the train panel, which also shows
    /// the menu buttons, and then opens level select at half speed.
    /// </summary>
    public void OnContinueToLevelSelectButtonPressed() {
        Stats stats = Stats.GetFromPlayerPrefs(Stats.GetLastTrainId());
        if (stats.trainBought == 1) {
            GetComponent<StartButtonPressed>().CloseTrainSelectMenu();

            levelSelectAnimation["MainMenuPopup"].speed = 0.5f;
            levelSelectAnimation["MainMenuPopup"].time = 0f;
            levelSelectAnimation.Play("MainMenuPopup");
            menuManager.isLevelSelectMenuOn = true;
        }
    }
}

/*
 * Each test launches the menu on a fresh data folder and drives it with scene.Click or
 * scene.Command. Click asserts that each command succeeds, and Command returns the reason a button
 * refused. Checks read both the panel flags on menuManager and the values saved through Stats, so
 * a test fails if the scene and the save data disagree.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The main menu's panels, driven as a user drives the host.
public class MenuTests
{
    /// <summary>
    /// xUnit runs the constructor before each test, so every test gets its own empty data folder.
    /// </summary>
    public MenuTests() {
        Menu.FreshDataFolder();
    }

    private static MainMenuScene LaunchWithFunds(int money) {
        Stats.SetMoney(money);
        return Menu.Launch();
    }

    [Fact]
    public void TrainPanelHidesTheMenuPagesFromOneToFourAndClosesOnEscape() {
        MainMenuScene scene = Menu.Launch();

        scene.Click("start");
        Assert.True(scene.menuManager.isTrainSelectMenuOn);
        Assert.All(scene.menuManager.uiButtonsToEnableDisable, button => Assert.False(button.activeSelf));
        // On train 1 there is no previous train, so prev refuses. Three nexts reach train 4, and a
        // fourth next refuses.
        Assert.Equal("prev: the button is not interactable", scene.Command("prev"));
        scene.Click("next", "next", "next");
        Assert.Equal(4, Stats.GetLastTrainId());
        Assert.Equal("next: the button is not interactable", scene.Command("next"));
        scene.Click("prev");
        Assert.Equal(3, Stats.GetLastTrainId());

        // With a panel open, escape closes it and shows the hidden buttons again rather than
        // opening the quit prompt.
        scene.Click("esc");
        Assert.False(scene.menuManager.isTrainSelectMenuOn);
        Assert.False(scene.menuManager.isQuitMenuOn);
        Assert.All(scene.menuManager.uiButtonsToEnableDisable, button => Assert.True(button.activeSelf));
    }

    [Fact]
    public void TrainsTwoAndThreeAreBoughtOnlyWithTheFundsAndTrainFourSendsToTheShop() {
        // 18,499,999 less train 2's price leaves 14,999,999, so train 2 costs 3,500,000 and train
        // 3, at 15,000,000, is then one short.
        MainMenuScene scene = LaunchWithFunds(18499999);

        scene.Click("start", "next", "buy");
        Assert.Equal(1, Stats.GetFromPlayerPrefs(2).trainBought);
        Assert.Equal("Sold!", scene.Label("buy"));
        Assert.True(scene.buttons["buy"].GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Funds:\n<color=green>$14,999,999</color>", scene.Funds());

        scene.Click("next");
        Assert.Equal("$15,000,000", scene.Label("buy"));
        Assert.Equal("buy: the button is not interactable", scene.Command("buy"));
        // Calling the handler directly skips the button's interactable check, and the purchase
        // still does nothing while funds are short.
        scene.upgradeManager.OnPurchaseTrainButtonClicked();
        Assert.Equal(0, Stats.GetFromPlayerPrefs(3).trainBought);
        Stats.SetMoney(15000000);
        // After the funds change, moving to train 2 and back to train 3 makes the buy button
        // interactable here. The purchase then spends all 15,000,000.
        scene.Click("prev", "next", "buy");
        Assert.Equal(1, Stats.GetFromPlayerPrefs(3).trainBought);
        Assert.Equal(0, Stats.GetMoney());

        scene.Click("next");
        Assert.Equal("Buy in Shop", scene.Label("buy"));
        // Train 4 is not sold for funds: its buy button closes the train panel and opens the shop,
        // and the train stays unbought.
        scene.Click("buy");
        Assert.False(scene.menuManager.isTrainSelectMenuOn);
        Assert.True(scene.menuManager.isShoppingMenuOn);
        Assert.Equal(0, Stats.GetFromPlayerPrefs(4).trainBought);
    }

    [Fact]
    public void UpgradesCostTheirLevelsPriceAndSellOutAtLevelFive() {
        // Four acceleration upgrades take level 1 to 5 and spend 13,500,000 of the 15,500,000. One
        // each of speed, drag and fuel then spends 1,500,000 more, leaving 500,000, which is below
        // the next speed price of 1,000,000.
        MainMenuScene scene = LaunchWithFunds(15500000);

        scene.Click("start", "acc", "acc", "acc", "acc");
        Stats train = Stats.GetFromPlayerPrefs(1);
        Assert.Equal(5, train.accelerationLevel);
        Assert.Equal(50f, train.acceleration);
        Assert.Equal("Sold Out!", scene.Label("acc"));
        Assert.Equal("acc: the button is not interactable", scene.Command("acc"));
        Assert.Equal(2000000, Stats.GetMoney());

        scene.Click("speed", "drag", "fuel");
        train = Stats.GetFromPlayerPrefs(1);
        Assert.Equal(new[] { 90f, 8f, 15f }, new[] { train.maxSpeed, train.airDrag, train.fuelEfficiency });
        Assert.Equal(2f, scene.upgradeManager.maxSpeedLevelSlider.value);
        Assert.Equal("$1,000,000", scene.Label("speed"));
        Assert.Equal("speed: the button is not interactable", scene.Command("speed"));
        Assert.Equal(500000, Stats.GetMoney());
    }

    [Fact]
    public void MaxSpeedFollowsTheTrainsOwnTable() {
        // 4,000,000 covers train 2's 3,500,000 and one speed upgrade. That upgrade gives train 2 a
        // max speed of 160, where train 1's first upgrade gave 90.
        MainMenuScene scene = LaunchWithFunds(4000000);

        scene.Click("start", "next", "buy", "speed");

        Assert.Equal(160f, Stats.GetFromPlayerPrefs(2).maxSpeed);
    }

    [Fact]
    public void LevelSelectOpensForAnOwnedTrainAndLoadsAnUnlockedLevel() {
        MainMenuScene scene = Menu.Launch();
        // Level 1's saved time of 125 seconds shows as 02 : 05. Level 3 is unlocked while level 2
        // stays locked, so only level 3's button works.
        Stats.UpdateHighScore(1, 125);
        Stats.UpdateLevelStatus(3, 1);

        scene.Click("start", "next");
        Assert.Equal("continue: the button is not interactable", scene.Command("continue"));
        scene.Click("prev", "continue");
        Assert.False(scene.menuManager.isTrainSelectMenuOn);
        Assert.True(scene.menuManager.isLevelSelectMenuOn);
        Assert.Equal("02 : 05", scene.levelSelectManager.highScoreTexts[0].text);
        Assert.Equal("00 : 00", scene.levelSelectManager.highScoreTexts[1].text);
        Assert.Equal("level 2: the button is not interactable", scene.Command("level 2"));

        scene.Click("level 3");
        Assert.Equal(3, SceneManager.buildIndexAskedFor);
        Assert.Equal(3, Stats.GetCurrentLevelId());

        scene.Click("cancel");
        Assert.False(scene.menuManager.isLevelSelectMenuOn);
        scene.Click("start", "continue", "esc");
        Assert.False(scene.menuManager.isLevelSelectMenuOn);
        Assert.False(scene.menuManager.isQuitMenuOn);
        Assert.All(scene.menuManager.uiButtonsToEnableDisable, button => Assert.True(button.activeSelf));
    }

    [Fact]
    public void ShopOpensAndClosesWithItsButtonOrEscape() {
        MainMenuScene scene = Menu.Launch();

        scene.Click("shop");
        Assert.True(scene.menuManager.isShoppingMenuOn);
        // The shop panel plays its popup forwards at speed 1 to open and backwards at speed -1 to
        // close.
        Assert.Equal(1f, scene.shoppingManager.shoppingPanelAnimation["MainMenuPopup"].speed);
        scene.Click("close");
        Assert.False(scene.menuManager.isShoppingMenuOn);
        Assert.Equal(-1f, scene.shoppingManager.shoppingPanelAnimation["MainMenuPopup"].speed);
        scene.Click("shop", "esc");
        Assert.False(scene.menuManager.isShoppingMenuOn);
        Assert.False(scene.menuManager.isQuitMenuOn);
    }

    [Fact]
    public void SoundTogglesTheOffMarkTheSavedStatusAndTheMusic() {
        MainMenuScene scene = Menu.Launch();

        scene.Click("sound");
        Assert.True(scene.soundManager.offMark.activeSelf);
        Assert.False(Stats.IsSoundOn());
        Assert.False(scene.music.isPlaying);
        scene.Click("sound");
        Assert.False(scene.soundManager.offMark.activeSelf);
        Assert.True(Stats.IsSoundOn());
        Assert.True(scene.music.isPlaying);
    }

    [Fact]
    public void QuitPromptOpensOnlyWithNoPanelOpenAndYesQuits() {
        MainMenuScene scene = Menu.Launch();
        // The quit button does nothing while the shop is open. Once the shop is closed it opens
        // the prompt, and escape with no panel open does the same.
        scene.Click("shop", "quit");
        Assert.False(scene.menuManager.isQuitMenuOn);
        scene.Click("close", "quit");
        Assert.True(scene.menuManager.isQuitMenuOn);
        scene.Click("no");
        Assert.False(scene.menuManager.isQuitMenuOn);
        scene.Click("esc");
        Assert.True(scene.menuManager.isQuitMenuOn);

        bool quit = false;
        Action quitting = () => quit = true;
        // Application.quitting is subscribed only around yes, to observe that yes requests a quit.
        Application.quitting += quitting;
        scene.Click("yes");
        Application.quitting -= quitting;
        Assert.True(quit);
    }
}

/*
 * Each test sets up save data or a leaderboards file in a new data folder, then launches the main
 * menu and checks what the first frame loaded into Stats and the scene. Launching twice in one
 * test shows what survives a restart, because the second launch reads what the first one saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// What InitGame loads at launch, and what it merges from the leaderboards after sign-in.
public class LaunchTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own empty data folder and
    /// starts as a fresh install.
    /// </summary>
    private string folder = Menu.FreshDataFolder();

    /// <summary>
    /// Writes the leaderboards file that launch reads as the remote scores, with one KEY=value pair
    /// per line.
    /// </summary>
    private void RemoteScores(string lines) {
        File.WriteAllText(Path.Combine(folder, "leaderboards.txt"), lines);
    }

    [Fact]
    public void FirstLaunchWritesTheDefaultsAndShowsTrainOne() {
        MainMenuScene scene = Menu.Launch();

        Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { 1, 2, 3, 4 }.Select(id => Stats.GetFromPlayerPrefs(id).trainBought));
        Assert.Equal(new[] { 1000, 1000, 1000, 1000, 1000 }, Stats.GetHighScore());
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, Stats.GetLevelStatus());
        Assert.True(Stats.IsSoundOn());
        Assert.False(scene.initGame.restoreButtonForApple.activeSelf);
        foreach (Animation popup in scene.initGame.objectsToPopup) {
            Assert.True(popup.IsPlaying("MainMenuPopup"));
            // At launch the panels pop up at half speed, while the shop panel opens at speed 1.
            Assert.Equal(0.5f, popup["MainMenuPopup"].speed);
        }
        Assert.True(scene.music.isPlaying);
        Assert.False(scene.soundManager.offMark.activeSelf);
        Assert.Equal(1, Stats.GetLastTrainId());
        Assert.Equal("Sold!", scene.Label("buy"));
        Assert.Equal("Funds:\n<color=green>$0</color>", scene.Funds());
    }

    [Fact]
    public void LaterLaunchKeepsTheSavedFundsAndTheSoundOff() {
        Menu.Launch();
        Stats.SetMoney(1234567);
        Stats.SetSoundStatus(0);

        MainMenuScene scene = Menu.Launch();

        Assert.Equal("Funds:\n<color=green>$1,234,567</color>", scene.Funds());
        Assert.Equal(1234567, Stats.GetMoney());
        Assert.True(scene.soundManager.offMark.activeSelf);
        Assert.False(scene.menuManager.isSoundOn);
        Assert.False(scene.music.isPlaying);
    }

    [Fact]
    public void OnlyASmallerRemoteLevelTimeReplacesTheLocalOne() {
        Menu.Launch();
        Stats.UpdateHighScore(new[] { 95, 95, 95, 95, 95 });
        // Level 1's remote 90500 becomes 90, which is under the local 95, so it replaces it. Level
        // 2's 96000 becomes 96 and loses. Level 3's 0 leaves the local 95 unchanged.
        RemoteScores("LEADERBOARD_LEVEL_1_ID=90500\nLEADERBOARD_LEVEL_2_ID=96000\nLEADERBOARD_LEVEL_3_ID=0\n");

        MainMenuScene scene = Menu.Launch();

        Assert.Equal(new[] { 90, 95, 95, 95, 95 }, Stats.GetHighScore());
        Assert.Equal("01 : 30", scene.levelSelectManager.highScoreTexts[0].text);
    }

    [Fact]
    public void PurchasedCashOnTheLeaderboardIsRestoredOnTheFirstLaunchOnly() {
        RemoteScores("LEADERBOARD_CASH_PURCHASED_ID=5000000\n");

        Assert.Equal("Funds:\n<color=green>$5,000,000</color>", Menu.Launch().Funds());
        // The second launch keeps 5,000,000 rather than adding the leaderboard amount again.
        Assert.Equal("Funds:\n<color=green>$5,000,000</color>", Menu.Launch().Funds());
        Assert.Equal(5000000, Stats.GetMoney());
    }

    [Fact]
    public void PurchasedCashPastTheFundsLimitIsRestoredUpToTheLimit() {
        RemoteScores("LEADERBOARD_CASH_PURCHASED_ID=3000000000\n");

        Menu.Launch();

        // 3,000,000,000 exceeds int.MaxValue (2,147,483,647), so the funds are capped there.
        Assert.Equal(int.MaxValue, Stats.GetMoney());
    }
}

/*
 * Each test starts on a fresh data folder and checks that values saved through Stats read back,
 * including the defaults and the cap on money.
 */
using Xunit;

// The save-data calls that the level scenes make.
public class StatsTests
{
    /// <summary>
    /// Runs before each test, so no save data carries over between tests.
    /// </summary>
    public StatsTests() {
        Menu.FreshDataFolder();
    }

    [Fact]
    public void LevelScenesReadBackWhatTheySave() {
        Stats.IncrementTimesPlayed();
        Stats.IncrementTimesPlayed();
        Assert.Equal(2, Stats.GetTimesPlayed());
        Stats.ResetTimesPlayed();
        Assert.Equal(0, Stats.GetTimesPlayed());

        Assert.Equal(1, Stats.GetCurrentLevelId());
        Stats.SetCurrentLevelId(3);
        Assert.Equal(3, Stats.GetCurrentLevelId());

        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, Stats.GetLevelStatus());
        Stats.UpdateLevelStatus(2, 1);
        Assert.Equal(new[] { 1, 1, 0, 0, 0 }, Stats.GetLevelStatus());

        Stats.UpdateHighScore(new[] { 1000, 1000, 1000, 1000, 1000 });
        // Level ids are 1-based, so level 4 is the fourth entry of the array.
        Stats.UpdateHighScore(4, 77);
        Assert.Equal(new[] { 1000, 1000, 1000, 77, 1000 }, Stats.GetHighScore());
        Assert.Equal(77, Stats.GetHighScore(4));

        // Storing a train also saves the money and makes that train's id the last one selected.
        Stats.StoreInPlayerPrefs(new Stats(2, 1, 10, 2, 160, 2, 8, 2, 10, 3), 1234);
        Assert.Equal(1234, Stats.GetMoney());
        Assert.Equal(2, Stats.GetLastTrainId());
        Assert.Equal("trainId: 2, trainBought: 1, acceleration: 10, accLevel: 2, maxSpeed: 160, maxSpeedLevel: 2, "
            + "airDrag: 8, airDragLevel: 2, fuelEff: 10, fuelEffLevel: 3", Stats.ToString(Stats.GetFromPlayerPrefs(2)));
    }

    [Fact]
    public void MoneyThatOverflowsIsKeptAtTheLimit() {
        Stats.SetMoney(int.MaxValue - 10);
        // In unchecked int arithmetic the sum wraps to a negative number, and SetMoney still ends
        // at int.MaxValue.
        Stats.SetMoney(Stats.GetMoney() + 5000000);
        Assert.Equal(int.MaxValue, Stats.GetMoney());
    }
}

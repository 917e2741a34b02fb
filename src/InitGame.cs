using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Handles all the required behaviors to set the loaded values of user data into the game as soon as it loads into the Main Menu Scene.
/// Also represents where the play services are enabled and linked to the game, using Google Play Games plugin.
/// </summary>
public class InitGame:MonoBehaviour{
    /// <summary>
    /// A reference to the main menu manager
    /// </summary>
    private MainMenu_Manager menuManager;
    /// <summary>
    /// The stats object representing the currently loaded train.
    /// </summary>
    private Stats stats;
    /// <summary>
    /// The objects to be animated in a popup animation when the game has just been initiated, notifying the user of its loading
    /// </summary>
    public Animation[] objectsToPopup;
    /// <summary>
    /// Restore button used for upgrade re-authentication for iOS platform
    /// </summary>
    public GameObject restoreButtonForApple;
    /// <summary>
    /// Each handler component fetches the MainMenu_Manager on the same GameObject here, so this
    /// script must sit alongside it; the subscription makes every stats change write straight back
    /// to the prefs.
    /// </summary>
    private void OnEnable() {
        menuManager = GetComponent<MainMenu_Manager>();
        menuManager.StatsChangedEvent += new MainMenu_Manager.StatsChangeEventHandler(SaveStatsToPrefs);
    }

    private void OnDisable() {
        // Removing a freshly constructed delegate works because delegate equality compares target
        // and method, not the instance.
        menuManager.StatsChangedEvent -= new MainMenu_Manager.StatsChangeEventHandler(SaveStatsToPrefs);
    }
    /// <summary>
    /// The Start method of the object's MonoBehaviour.
    /// All the user data are loaded from the prefs, stats for the four train types as well as the money and highest highscores of all the levels. 
    /// Leaderboard scores are also retrieved from Google Play Games through the plugin `GooglePlayGamesServices`. 
    /// The retrieved values are then checked against the locally saved ones (because playing the game while offline will make the player lose their scores). 
    /// The better of the two is kept and saved to the prefs.
    /// On the first time playing, funds stored in a leaderboard are also added to the money.
    /// </summary>
    private void Start() {

        // The restore button is shown only on the iOS and macOS players; every other platform
        // hides it.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
            restoreButtonForApple.SetActive(true);
        } else {
            restoreButtonForApple.SetActive(false);
        }

        // Activate must run before Social.localUser.Authenticate below so that the Social API
        // routes through the Play Games platform.
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        foreach (Animation a in objectsToPopup) {
            // Playing at half speed makes the startup popup take twice the clip's length.
            a["MainMenuPopup"].speed = 0.5f; 
            a.Play("MainMenuPopup");
        }
        // The saved funds are written back with every default train on a first launch.
        int money = Stats.GetMoney();
        // A missing key reads as 1, so a fresh install runs this branch; the flag is cleared only
        // at the end of Start.
        if (PlayerPrefs.GetInt("ST_firstTimePlay",1) == 1) { //if first time playing the game (before even the money int is set to PlayerPrefs), set all the default values
            stats = new Stats(2,0,5,1,140,1,10,1,15,2);
            Stats.StoreInPlayerPrefs(stats, money);
            stats = new Stats(3, 0, 30, 4, 270, 1, 6, 3, 10, 3);
            Stats.StoreInPlayerPrefs(stats, money);
            stats = new Stats(4, 0, 100, 5, 1000, 5, 0, 5, 2, 5);
            Stats.StoreInPlayerPrefs(stats, money);
            // Train 1 is stored last, and it is the only default with the bought flag set to 1.
            stats = new Stats(1,1,5,1,80,1,10,1,20,1);
            Stats.StoreInPlayerPrefs(stats, money);
            Stats.SetSoundStatus(1);
            // 1000 is the "no time yet" value; the level list shows any time of 1000 or more as 00
            // : 00.
            Stats.UpdateHighScore(new int[]{ 1000, 1000, 1000, 1000, 1000 });
            // Only level 1 starts unlocked.
            Stats.UpdateLevelStatus(new int[]{ 1, 0, 0, 0, 0 });
        }

        // These locals are captured by the callbacks below, which can run after Start has
        // returned.
        int level1HighScore = Stats.GetHighScore(1);
        int level2HighScore = Stats.GetHighScore(2);
        int level3HighScore = Stats.GetHighScore(3); 
        int level4HighScore = Stats.GetHighScore(4);
        int level5HighScore = Stats.GetHighScore(5);
        int firstTimePlay = PlayerPrefs.GetInt("ST_firstTimePlay", 1);

        // Authentication and the leaderboard loads are asynchronous, so everything after this call
        // in Start runs before any remote score is merged.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("Successful authentication!!!");
                //retrieve the stats from Google Play Games to the app 
                PlayGamesPlatform.Instance.LoadScores(
                    GPGSIds.leaderboard_level_1,
                    LeaderboardStart.PlayerCentered,
                    1,
                    LeaderboardCollection.Public,
                    LeaderboardTimeSpan.AllTime,
                    (data) => {
                        Debug.Log("Level 1: " + data.PlayerScore.formattedValue);
                        // Leaderboard values appear to be in thousandths of the local second
                        // count; a remote 0 leaves the local time in place.
                        if (data.PlayerScore.value > 0) {
                            // The smaller time wins, e.g. a local 95 s against a remote 90500
                            // gives 90.
                            level1HighScore = level1HighScore * 1000 < data.PlayerScore.value ? level1HighScore : (int)(data.PlayerScore.value / 1000);
                        }
                        Stats.UpdateHighScore(1, level1HighScore);
                    });
                PlayGamesPlatform.Instance.LoadScores(
                    GPGSIds.leaderboard_level_2,
                    LeaderboardStart.PlayerCentered,
                    1,
                    LeaderboardCollection.Public,
                    LeaderboardTimeSpan.AllTime,
                    (data) => {
                        Debug.Log("Level 2: " + data.PlayerScore.formattedValue);
                        if (data.PlayerScore.value > 0) {
                            level2HighScore = level2HighScore * 1000 < data.PlayerScore.value ? level2HighScore : (int)(data.PlayerScore.value / 1000);
                        }
                        Stats.UpdateHighScore(2, level2HighScore);
                    });
                PlayGamesPlatform.Instance.LoadScores(
                    GPGSIds.leaderboard_level_3,
                    LeaderboardStart.PlayerCentered,
                    1,
                    LeaderboardCollection.Public,
                    LeaderboardTimeSpan.AllTime,
                    (data) => {
                        Debug.Log("Level 3: " + data.PlayerScore.formattedValue);
                        if (data.PlayerScore.value > 0) {
                            level3HighScore = level3HighScore * 1000 < data.PlayerScore.value ? level3HighScore : (int)(data.PlayerScore.value / 1000);
                        }
                        Stats.UpdateHighScore(3, level3HighScore);
                    });
                PlayGamesPlatform.Instance.LoadScores(
                    GPGSIds.leaderboard_level_4,
                    LeaderboardStart.PlayerCentered,
                    1,
                    LeaderboardCollection.Public,
                    LeaderboardTimeSpan.AllTime,
                    (data) => {
                        Debug.Log("Level 4: " + data.PlayerScore.formattedValue);
                        if (data.PlayerScore.value > 0) {
                            level4HighScore = level4HighScore * 1000 < data.PlayerScore.value ? level4HighScore : (int)(data.PlayerScore.value / 1000);
                        }
                        Stats.UpdateHighScore(4, level4HighScore);
                    });
                PlayGamesPlatform.Instance.LoadScores(
                    GPGSIds.leaderboard_level_5,
                    LeaderboardStart.PlayerCentered,
                    1,
                    LeaderboardCollection.Public,
                    LeaderboardTimeSpan.AllTime,
                    (data) => {
                        Debug.Log("Level 5: " + data.PlayerScore.formattedValue);
                        if (data.PlayerScore.value > 0) {
                            level5HighScore = level5HighScore * 1000 < data.PlayerScore.value ? level5HighScore : (int)(data.PlayerScore.value / 1000);
                        }
                        Stats.UpdateHighScore(5, level5HighScore);
                    });
                //add funds granted by Google Play Games Services on the first time playing
                if (firstTimePlay == 1) {
                    PlayGamesPlatform.Instance.LoadScores(
                                GPGSIds.leaderboard_cash_purchased,
                                LeaderboardStart.PlayerCentered,
                                1,
                                LeaderboardCollection.Public,
                                LeaderboardTimeSpan.AllTime,
                                (data) => {
                            long fundsFromLeaderboard = data.PlayerScore.value;
                            if (fundsFromLeaderboard > 0) {
                                // Remote funds are added on top of the stored money rather than
                                // replacing it.
                                Stats.SetMoney((int)System.Math.Min(Stats.GetMoney() + fundsFromLeaderboard, int.MaxValue));
                            }
                        });
                }
            }
            else
            {
                Debug.Log("Authentication failed!!!");
            }
        });
        // If sound is saved as off, the toggle event only flips the off-mark and the manager flag,
        // and the music is never started.
        if (!Stats.IsSoundOn()) {
            menuManager.CallEventToggleSound();
        } else {
            GetComponent<AudioSource>().Play();
        }

        // This event fires after the InitGame subscription, so the loaded stats are saved back
        // with the money as it stands after the sign-in block.
        stats = Stats.GetFromPlayerPrefs(Stats.GetLastTrainId());
        if (menuManager != null) {
            menuManager.CallEventStatsChanged(stats, Stats.GetMoney());
        }
        // Clearing the flag last means a crash earlier in Start reapplies the defaults on the next
        // launch.
        PlayerPrefs.SetInt("ST_firstTimePlay", 0);
    } 
    /// <summary>
    /// The event handler for stats being changed
    /// </summary>
    /// <param name="stats">the currently loaded set of stats</param>
    /// <param name="money">the current funds</param>
    private void SaveStatsToPrefs(Stats stats, int money) {
        Stats.StoreInPlayerPrefs(stats, money);
    }
}

using System;
using System.IO;
using Xunit;

// The engine's state (prefs, keys, the active platform) is static, as in Unity, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Menu
{
    /// <summary>
    /// Points PERSISTENT_DATA_PATH at a new empty folder, as on a fresh install, and returns it.
    /// </summary>
    public static string FreshDataFolder() {
        string path = Path.Combine(Path.GetTempPath(), "mainmenu-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", path);
        return path;
    }

    /// <summary>
    /// Loads the main-menu scene as the host does and runs its first frame.
    /// </summary>
    public static MainMenuScene Launch() {
        MainMenuScene scene = new MainMenuScene();
        scene.RunFrame();
        return scene;
    }

    public static void Click(this MainMenuScene scene, params string[] commands) {
        foreach (string command in commands) {
            Assert.Null(scene.Command(command));
        }
    }

    /// <summary>
    /// What the scripts log while the action runs.
    /// </summary>
    public static string Log(Action action) {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try {
            action();
        } finally {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static string Funds(this MainMenuScene scene) {
        return scene.upgradeManager.fundsRemainingText.text;
    }

    public static string Label(this MainMenuScene scene, string command) {
        return scene.buttons[command].GetComponentInChildren<UnityEngine.UI.Text>().text;
    }
}

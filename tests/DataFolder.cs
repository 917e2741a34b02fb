using System;
using System.IO;
using Xunit;

// The engine's state (prefs, keys, the active platform) is static, as in Unity, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class DataFolder
{
    /// <summary>
    /// Points PERSISTENT_DATA_PATH at a new empty folder, as on a fresh install, and returns it.
    /// </summary>
    public static string Fresh() {
        string path = Path.Combine(Path.GetTempPath(), "mainmenu-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", path);
        return path;
    }
}

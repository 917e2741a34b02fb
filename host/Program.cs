using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the main-menu scene. It builds the scene, runs its first frame
/// and prints the screen, then reads commands from standard input, one a line, each followed by one frame
/// and the screen. `yes` quits; so does the end of input.
/// </summary>
public static class Program
{
    public static void Main() {
        bool quit = false;
        Application.quitting += () => quit = true;
        MainMenuScene scene = new MainMenuScene();
        scene.RunFrame();
        Console.Write(scene.Screen());
        string line;
        while (!quit && (line = Console.ReadLine()) != null) {
            if (line.Trim().Length == 0) {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            string refused = scene.Command(line.Trim());
            if (refused != null) {
                Console.WriteLine(refused);
            }
            Console.Write(scene.Screen());
        }
        if (!quit) {
            Application.Quit();
        }
    }
}

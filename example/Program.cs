// The start: loads the game scene (or, with "adunion", the ad test scene) and runs Unity's player loop on typed commands.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Only a first argument exactly equal to "adunion" selects the ad scene.
        bool adunion = args.Length > 0 && args[0] == "adunion";
        GameScene scene = null;
        // The ad scene's entry is not kept and scene stays null there, so every later use of scene
        // is reached only when adunion is false.
        if (adunion) GameScene.LoadAdunion();
        else scene = GameScene.Load();
        // One frame runs before the first command is read.
        EngineHost.Step();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            var space = line.IndexOf(' ');
            // The command is the text before the first space, and the rest is trimmed into the
            // argument. For example, "wait 30" gives "wait" and "30". A "wait" whose argument does
            // not parse as a number falls through, and in the game scene it is refused as an
            // unknown command.
            var command = space < 0 ? line : line.Substring(0, space);
            var argument = space < 0 ? "" : line.Substring(space + 1).Trim();
            int frames;
            string refused = null;
            if (command == "") continue;
            if (command == "quit") break;
            if (command == "wait" && int.TryParse(argument, out frames)) EngineHost.Step(frames);
            else if (adunion && command == "click") { GUILayout._clicked = argument; EngineHost.Step(); }
            else if (adunion && command == "escape") { Input._keysDown.Add(KeyCode.Escape); EngineHost.Step(); }
            else if (adunion) refused = "commands: click LABEL, escape, wait N, quit";
            else refused = scene.Click(command);
            if (refused != null) Console.WriteLine(refused);
            // A status line is printed after every command, refused or not.
            Console.WriteLine(adunion ? "frame " + EngineHost.Frame : scene.Status());
        }
    }
}

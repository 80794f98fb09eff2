using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityStandIn;

namespace Example
{
    /// <summary>
    /// Runs the game from the main menu, one command a line from standard input, and prints the screen
    /// after each. The screen goes to standard output; the stand-in writes the log to standard error.
    /// PlayerPrefs live in the file that GAME_PREFS names (default: playerprefs.txt in the working folder).
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            var prefs = Environment.GetEnvironmentVariable("GAME_PREFS");
            if (string.IsNullOrEmpty(prefs)) prefs = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt");
            Host.LoadPrefs(prefs);
            Scenes.RegisterAll();
            Host.LoadScene(0);
            Show(null);

            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                var message = Game.Execute(line);
                if (!Host.QuitRequested) Show(message);
            }
            if (!Host.QuitRequested) Application.Quit();
            return 0;
        }

        static void Show(string message)
        {
            // A scene loads at the end of a frame and its scripts start in the next: run those frames first.
            while (Host.PendingScene >= 0 || Host.SceneJustLoaded) Host.Frame();
            Console.Out.Write(message != null ? message + Environment.NewLine : Game.Screen());
            Console.Out.Flush();
        }
    }
}

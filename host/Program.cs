// The start: `press Script.method [arg ...]`, `open SCENE`, `tap LABEL`, `wait SECONDS`, `network off|on`, `scenes`, `quit`, one command a line on standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        // Applies the settings, loads the Preloader and runs one frame before the first command is
        // read.
        Player.Start();
        string line;
        // The loop ends at the end of standard input, or once Application.IsQuitting turns true.
        while (!Application.IsQuitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without being echoed.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (words[0])
                {
                    case "press":
                        // "press MainMenuScript.openUpsellPopup" gives the script and handler
                        // names; words[2..] are the handler's arguments, empty when none follow.
                        string[] target = words[1].Split('.');
                        object result = Player.Press(target[0], target[1], words[2..]);
                        // Press has already started any coroutine, so only other non-null results
                        // are printed.
                        if (result != null && !(result is System.Collections.IEnumerator)) Console.WriteLine("= " + result);
                        break;
                    case "open":
                        Player.Open(words[1]);
                        break;
                    case "tap":
                        Player.Tap(string.Join(" ", words[1..]));
                        break;
                    case "wait":
                        // Invariant culture, so "0.5" parses the same under any locale.
                        Player.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "network":
                        // The device's connection, as Application.internetReachability reports it.
                        Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                        break;
                    case "scenes":
                        Console.WriteLine(Player.Scenes());
                        break;
                    case "quit":
                        Application.Quit();
                        break;
                    default:
                        Console.WriteLine("commands: press Script.method [arg ...] | open SCENE | tap LABEL | wait SECONDS | network off|on | scenes | quit");
                        break;
                }
            }
            catch (Exception e)
            {
                // A handler's own exception arrives wrapped by reflection, so its inner exception
                // is printed; any error, such as a missing word, leaves the loop running.
                Console.WriteLine("error: " + (e is System.Reflection.TargetInvocationException ? e.InnerException : e));
            }
        }
        // Runs after the loop ends, so preferences are saved on quit and at the end of input.
        PlayerPrefs.Save();
        return 0;
    }
}

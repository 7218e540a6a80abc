using System;
using UnityEngine;

// The start: builds the scene, runs the frame loop and reads the user's actions as typed lines.
//   wait <seconds> | frames <n> | click <name or path> | key <KeyCode> [hold|release]
//   type <input name or path> <text> | show | log on|off | quit
// Options: -v (the game's log), --platform <channel>, --sdk-account <name> <password>, --auto,
//   --race <level id> [--mode <EGameMainType>] [--laps n] [--time seconds] [--ai count] [--auto] [--account <name> <password>]
// Held LeftArrow/RightArrow also tilt the device (Input.acceleration), as a tilt-steered race screen reads.
public static class Program
{
    public static int Main(string[] args)
    {
        bool tLog = Array.IndexOf(args, "-v") >= 0;
        // With -v the log goes to standard error, so standard output holds only the echoed actions
        // and screens.
        EngineLoop.LogOutput = tLog ? Console.Error : System.IO.TextWriter.Null;
        // --platform <channel>: the scene's channel setting; --sdk-account <name> <password>: what the user types into
        // that channel SDK's own sign-in dialog (the game's screens have no inputs for it).
        int tAt = Array.IndexOf(args, "--platform");
        if (tAt >= 0 && tAt + 1 < args.Length)
            GameScene.Channel = args[tAt + 1];
        tAt = Array.IndexOf(args, "--sdk-account");
        // Both name and password must follow the option; otherwise it is ignored.
        if (tAt >= 0 && tAt + 2 < args.Length)
        {
            PlatformAccount.TypedName = args[tAt + 1];
            PlatformAccount.TypedPassword = args[tAt + 2];
        }
        // --race <level id> [--mode <EGameMainType>] [--laps n] [--time seconds] [--ai count] [--auto]
        //   [--account <name> <password>]: starts that race (career unless --mode names another kind) directly, or
        //   with --account after logging in with that account (a new one gets a character of its name).
        // --auto without --race: the races started from the screens drive themselves (GameScene.AutoDrive).
        GameScene.AutoDrive = Array.IndexOf(args, "--auto") >= 0;
        tAt = Array.IndexOf(args, "--race");
        if (tAt >= 0 && tAt + 1 < args.Length)
        {
            int tMode = Array.IndexOf(args, "--mode");
            int tAccount = Array.IndexOf(args, "--account");
            // The mode name is matched ignoring case, and without --mode the race is a career one.
            GameScene.BuildRace(int.Parse(args[tAt + 1]),
                tMode >= 0 ? (EGameMainType)Enum.Parse(typeof(EGameMainType), args[tMode + 1], true) : EGameMainType.GAME_CAREER,
                Option(args, "--laps", 2), Option(args, "--time", 600), Option(args, "--ai", 3), Array.IndexOf(args, "--auto") >= 0,
                tAccount >= 0 ? args[tAccount + 1] : null, tAccount >= 0 ? args[tAccount + 2] : null);
        }
        else
            GameScene.Build();
        EngineLoop.Step();
        string tLast = Show(null);
        string tLine;
        while ((tLine = Console.ReadLine()) != null)
        {
            // At most three words, so the text given to type keeps its inner spaces.
            string[] tWords = tLine.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (tWords.Length == 0 || tWords[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + tLine.Trim());
            switch (tWords[0])
            {
                case "wait": EngineLoop.RunFor(tWords.Length > 1 ? float.Parse(tWords[1]) : 1f); break;
                case "frames": EngineLoop.Step(int.Parse(tWords[1])); break;
                case "click":
                    if (!GameScene.Click(tWords[1])) Console.WriteLine("no visible object named " + tWords[1]);
                    EngineLoop.Step();
                    break;
                case "key":
                    {
                        KeyCode tKey = (KeyCode)Enum.Parse(typeof(KeyCode), tWords[1], true);
                        string tHow = tWords.Length > 2 ? tWords[2] : "press";
                        if (tHow == "hold") EngineLoop.HoldKey(tKey);
                        else if (tHow == "release") EngineLoop.ReleaseKey(tKey);
                        // Holding an arrow tilts x to -1 or 1, and a press or release sets it back
                        // to 0. The tilt is set before the key and the frame, so that frame sees
                        // both.
                        if (tKey == KeyCode.LeftArrow || tKey == KeyCode.RightArrow)
                            EngineLoop.Acceleration = new Vector3(tHow != "hold" ? 0f : tKey == KeyCode.LeftArrow ? -1f : 1f, 0f, -1f);
                        if (tHow == "press") EngineLoop.PressKey(tKey);
                        EngineLoop.Step();
                        break;
                    }
                case "type":
                    if (!GameScene.Type(tWords[1], tWords.Length > 2 ? tWords[2] : "")) Console.WriteLine("no visible input named " + tWords[1]);
                    EngineLoop.Step();
                    break;
                // Forgetting the last screen makes the next Show print it even when unchanged.
                case "show": tLast = null; break;
                case "log": EngineLoop.LogOutput = tWords.Length > 1 && tWords[1] == "on" ? Console.Out : System.IO.TextWriter.Null; break;
                case "quit": return 0;
                default: Console.WriteLine("unknown action: " + tWords[0]); break;
            }
            tLast = Show(tLast);
            if (EngineLoop.QuitRequested)
                return 0;
        }
        return 0;
    }

    private static int Option(string[] vArgs, string vName, int vDefault)
    {
        // The value after vName is parsed as an int; when vName is absent, the default is used.
        int tAt = Array.IndexOf(vArgs, vName);
        return tAt >= 0 ? int.Parse(vArgs[tAt + 1]) : vDefault;
    }

    private static string Show(string vLast)
    {
        string tNow = GameScene.Print();
        // Print only when the screen text differs from the last one printed, keeping the
        // transcript short.
        if (tNow != vLast)
            Console.Write(tNow.Length == 0 ? "(no screen)\n" : tNow);
        return tNow;
    }
}

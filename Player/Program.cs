using System;
using UnityEngine;

// The start: builds the scene, runs the frame loop and reads the user's actions as typed lines.
//   wait <seconds> | frames <n> | click <name or path> | key <KeyCode> [hold|release]
//   type <input name or path> <text> | show | log on|off | quit
public static class Program
{
    public static int Main(string[] args)
    {
        bool tLog = Array.IndexOf(args, "-v") >= 0;
        EngineLoop.LogOutput = tLog ? Console.Error : System.IO.TextWriter.Null;
        GameScene.Build();
        EngineLoop.Step();
        string tLast = Show(null);
        string tLine;
        while ((tLine = Console.ReadLine()) != null)
        {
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
                        else EngineLoop.PressKey(tKey);
                        EngineLoop.Step();
                        break;
                    }
                case "type":
                    if (!GameScene.Type(tWords[1], tWords.Length > 2 ? tWords[2] : "")) Console.WriteLine("no visible input named " + tWords[1]);
                    EngineLoop.Step();
                    break;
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

    private static string Show(string vLast)
    {
        string tNow = GameScene.Print();
        if (tNow != vLast)
            Console.Write(tNow.Length == 0 ? "(no screen)\n" : tNow);
        return tNow;
    }
}

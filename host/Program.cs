// The start: registers the scenes and resources, loads level 0 and runs the commands of a script
// (or of standard input), printing what happens.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "game.prefs", script = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else script = args[i];
        }
        Launcher.Start(prefs);
        TextReader input = script == null ? Console.In : new StreamReader(script);
        string line;
        while ((line = input.ReadLine()) != null) Runner.Command(line);
        return 0;
    }
}

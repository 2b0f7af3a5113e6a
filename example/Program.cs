// Starts the game the way the device would: the boot scene, then "Main Menu" and its first frame; then runs the commands of FILE
// (or of standard input), one a line. PlayerPrefs are kept in the file given with --prefs, between runs.
//   dotnet run --project example -- [--prefs FILE] [COMMANDS-FILE]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = null, script = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else script = args[i];
        }
        TextReader input = script == null ? Console.In : new StreamReader(script);
        Host.Start(prefs);
        Engine.Frame();
        string line;
        int lineNo = 0;
        while ((line = input.ReadLine()) != null)
        {
            lineNo++;
            try
            {
                if (!Host.Execute(line)) break;
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("line " + lineNo + ": " + e.Message);
            }
        }
        PlayerPrefs.Save();
        return 0;
    }
}

// The console host that plays Unity's part: it builds "GameScene" and reads one command a line on standard input.
using System;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        SystemLanguage language = SystemLanguage.English;
        string prefs = "playerprefs.txt";
        // Flags come in pairs; an unknown flag or a lone last argument is ignored, and a language
        // name that doesn't parse falls back to English.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--lang" && !Enum.TryParse(args[i + 1], true, out language)) language = SystemLanguage.English;
            else if (args[i] == "--prefs") prefs = args[i + 1];
        }
        Session session = new Session(prefs, language);
        string line;
        // Reads until input ends or the game asks to quit.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!session.Run(line)) break;
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException || e is TargetParameterCountException)
            {
                Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
            }
        }
    }
}

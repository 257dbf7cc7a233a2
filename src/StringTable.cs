/*
 * Lazily builds, once per run, a key-to-text table from the TextAsset named by
 * GameConfig.languageFile. Each line is split at its first '=' into a key and a value.
 * LocalizationText and other callers then look entries up through GetText.
 */
using System.Collections.Generic;
using UnityEngine;

public class StringTable
{
    private Dictionary<string, string> cKeyValues;
    private static StringTable _instance;
    private const string CHINESE = "Chinese";
    public const string TRADITIONAL_CHINESE = "Chinese";

    public StringTable()
    {
        cKeyValues = new Dictionary<string, string>();

        TextAsset t = Resources.Load<TextAsset>(GameConfig.GetInstance().languageFile);
        string cfg = t.text;
        // Splitting on both '\r' and '\n' and dropping empty entries handles either line ending
        // and skips blank lines.
        string[] lines = cfg.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

        foreach (string line in lines)
        {
            if (line == null)
                continue;
            // The limit of 2 keeps any later '=' inside the value. A line with no '=' yields a
            // one-element array, so indexing keyPair[1] throws.
            string[] keyPair= line.Split(new char[] { '=' }, 2);
            // Add throws if a key appears twice in the file.
            cKeyValues.Add(keyPair[0], keyPair[1]);
        }
    }

    public static StringTable GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StringTable();
            }
            return _instance;
        }
    }

    private const string ENGLISH = "English";

    /// <summary>
    /// Returns null for an unknown key instead of throwing.
    /// </summary>
    public string GetText(string key)
    {
        if (!cKeyValues.ContainsKey(key))
            return null;

        string value = null;
        cKeyValues.TryGetValue(key, out value);

        return value;
    }
}

// The game's texts in the language the player chose (PlayerPrefs "IdCountry", English when none was chosen), from
// Data/Localization.txt: tab-separated, a key a line, a language a column (the first line names them). A key that
// has no text in that language shows as the key itself.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class LocalizationText
{
    private static string language;
    private static Dictionary<string, string> texts;

    // Also loads that language's texts when it changed.
    public static string GetLanguage()
    {
        string code = ((ModelLanguage.Language)PlayerPrefs.GetInt("IdCountry")).ToString();
        if (code != language)
        {
            language = code;
            texts = new Dictionary<string, string>();
            string[] lines = File.ReadAllLines(Application.dataPath + "/Data/Localization.txt");
            int column = Array.IndexOf(lines[0].Split('\t'), code);
            for (int i = 1; i < lines.Length && column > 0; i++)
            {
                string[] cells = lines[i].Split('\t');
                if (column < cells.Length && cells[column] != "")
                {
                    texts[cells[0]] = cells[column];
                }
            }
        }
        return language;
    }

    public static string GetText(string key)
    {
        GetLanguage();
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key from the language file Resources/Language.txt, one "key=text" a line.
/// </summary>
public class LauguageTool : SingletonObject<LauguageTool>
{
    private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

    public static LauguageTool GetIns()
    {
        return Inst;
    }

    protected override void OnInit()
    {
        TextAsset file = Resources.Load("Language") as TextAsset;
        if (file == null)
        {
            Debuger.LogError("language file missing");
            return;
        }
        foreach (string line in file.text.Split('\n'))
        {
            int index = line.IndexOf('=');
            if (index > 0)
            {
                texts[line.Substring(0, index)] = line.Substring(index + 1).TrimEnd('\r');
            }
        }
    }

    /// <summary>
    /// Null for a key with no text.
    /// </summary>
    public string GetText(string key)
    {
        string text;
        texts.TryGetValue(key, out text);
        return text;
    }
}

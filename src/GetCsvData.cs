/*
 * Loads a language CSV from Resources into a key-to-text dictionary that is kept across scenes.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GetCsvData : SingletonMonoBehaviour<GetCsvData> {

    public Dictionary<string, string> csvData;

    void Awake()
    {
        if (GameObject.Find("MyGetCsvData") == null)
        {
            gameObject.name = "MyGetCsvData";
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void GetCsv()
    {
        string lang = Application.systemLanguage.ToString();
        string gameLang = string.Empty;

        // Japanese maps to ja, and every other system language falls back to en.
        switch (lang)
        {
            case "Japanese":
                gameLang = "ja";
                break;
            case "English":
                gameLang = "en";
                break;
            default:
                gameLang = "en";
                break;
        }

        Dictionary<string, string> data1 = new Dictionary<string, string>();
        TextAsset textAsset = Resources.Load("Csv/" + gameLang) as TextAsset;
        StringReader reader = new StringReader(textAsset.text);

        while (reader.Peek() > -1)
        {
            string line = reader.ReadLine();
            // Only the first two fields are used, so "key1,Hello,world" stores key1 → "Hello". A
            // line without a comma or a repeated key throws.
            string[] values = line.Split(',');
            data1.Add(values[0], values[1]);

        }
        // Assigned only after the whole file parses, so a throw leaves the earlier data in place.
        csvData = data1;
    }
}

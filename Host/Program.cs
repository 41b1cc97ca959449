// The start, in the Unity player's place: it builds the scene and the consent prefab, runs the
// frames and turns each argument into a player's click.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

    public static void Main(string[] args)
    {
        Launch();
        foreach (string arg in args)
        {
            Click(arg);
            Play(1.5f);
        }
        Application.Quit();
    }

    // Loads "Action" and runs a second of frames.
    public static void Launch()
    {
        SceneManager.scenes["Action"] = BuildAction;
        Resources.prefabs["Prefabs/EuAggrementCanvas"] = BuildAggrementCanvas;
        SceneManager.LoadScene("Action");
        Play(1f);
    }

    // Frames of a tenth of a second, with no real waiting.
    public static void Play(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 10); i++)
        {
            Frames.Step(.1f);
        }
    }

    // Calls NAME on the active object that has it; NAME:VALUE passes VALUE, read as the parameter's enum.
    public static void Click(string command)
    {
        string[] parts = command.Split(':');
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethod(parts[0]);
            if (method != null)
            {
                object[] values = parts.Length > 1 ? new[] { Enum.Parse(method.GetParameters()[0].ParameterType, parts[1]) } : null;
                method.Invoke(behaviour, values);
                return;
            }
        }
        Console.WriteLine("no active object has " + parts[0]);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent.transform;
        return obj;
    }

    // Children first, so that a duplicate destroying itself in Awake takes them along.
    static void BuildAction()
    {
        GameObject admob = new GameObject("Admob");
        GameObject rewardButton = Child(admob, "RewardButton");
        admob.AddComponent<AdmobManager>().rewardButton = rewardButton;

        new GameObject("CsvData").AddComponent<GetCsvData>();

        GameObject sceneManager = new GameObject("SceneManager");
        GameObject image = Child(Child(sceneManager, "ChangeSceneObj"), "Image");
        image.AddComponent<CanvasGroup>().alpha = 0f;
        image.SetActive(false);
        sceneManager.AddComponent<MySceneManager>();

        GameObject game = new GameObject("Game");
        GameObject cards = Child(game, "Cards");
        game.AddComponent<MainGame>().cardsObj = cards;

        GameObject sounds = new GameObject("Sounds");
        AudioSource buttonsSound = sounds.AddComponent<AudioSource>();
        buttonsSound.clip = Resources.Load("Sound/se0") as AudioClip;
        sounds.AddComponent<SoundsManager>().buttonsSound = buttonsSound;

        new GameObject("TestButtons").AddComponent<BaseController>();
        new GameObject("Ranking").AddComponent<RankingButton>();
    }

    // Assigns text1 to text7 by name, as Unity's serialised fields are.
    static GameObject BuildAggrementCanvas()
    {
        GameObject canvas = new GameObject("EuAggrementCanvas");
        EuAggrementManager manager = canvas.AddComponent<EuAggrementManager>();
        for (int i = 1; i <= 7; i++)
        {
            typeof(EuAggrementManager).GetField("text" + i).SetValue(manager, Child(canvas, "Text" + i).AddComponent<Text>());
        }
        return canvas;
    }
}

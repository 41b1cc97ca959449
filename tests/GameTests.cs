/*
 * Drives the game through Program as a player would. Each test starts from cleared PlayerPrefs and
 * a freshly launched Action scene, clicks methods by name, advances frames, and checks console
 * output, PlayerPrefs and live objects. All of that state is static, so tests run one at a time.
 * Dispose quits the application and restores the debug flag and culture that some tests change.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable {

    /// <summary>
    /// Captured once, so every Dispose restores the culture that was in effect before any test ran.
    /// </summary>
    static CultureInfo culture = CultureInfo.CurrentUICulture;
    StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Program.Launch();
    }

    public void Dispose()
    {
        Application.Quit();
        UnityEngine.Debug.isDebugBuild = true;
        CultureInfo.CurrentUICulture = culture;
    }

    string Take()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }

    static EuAggrementManager Dialog() { return Object.FindObjectOfType<EuAggrementManager>(); }

    /// <summary>
    /// Compares the seven dialog texts, in order, with the second comma-separated field of each
    /// line of that language's CSV.
    /// </summary>
    static void AssertTexts(string lang)
    {
        EuAggrementManager dialog = Dialog();
        string[] shown = { dialog.text1.text, dialog.text2.text, dialog.text3.text, dialog.text4.text, dialog.text5.text, dialog.text6.text, dialog.text7.text };
        Assert.Equal(File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources/Csv/" + lang + ".csv")).Select(line => line.Split(',')[1]), shown);
    }

    /// <summary>
    /// The extra on the last rewarded-video request: "1" asks for non-personalised ads and "0" for
    /// personalised ones.
    /// </summary>
    static string Npa() { return RewardBasedVideoAd.Instance.request.extras["npa"]; }

    [Fact]
    public void FirstLaunchOpensTheDialogOnceAndShowsTheAds()
    {
        AssertTexts("en");
        Assert.False(MainGame.Instance.cardsObj.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Aggrement", 0));
        Assert.Contains("BannerView shown at Bottom", Take());
        Assert.True(AdmobManager.Instance.rewardButton.activeSelf);

        // Aggrement stays 1 across the quit, and the relaunch must open no dialog.
        Application.Quit();
        Program.Launch();
        Assert.Null(Dialog());
        // Reloading builds a second set of these objects, and each must still be found only once.
        SceneManager.LoadScene("Action");
        Assert.Single(Object.FindObjectsOfType<AdmobManager>());
        Assert.Single(Object.FindObjectsOfType<GetCsvData>());
        Assert.Single(Object.FindObjectsOfType<MySceneManager>());
    }

    [Fact]
    public void ConsentChoicesAndLanguages()
    {
        Program.Click("ClickCloseButton");
        Assert.Null(Dialog());
        // Closing without choosing stores no euAgree, yet still requests non-personalised ads.
        Assert.Equal(-1, PlayerPrefs.GetInt("euAgree", -1));
        Assert.Equal("1", Npa());

        Program.Click("TestAggryment");
        // One frame, because Start of a newly added component runs only on the next frame.
        Program.Play(.1f);
        Program.Click("ClickAgreeButton");
        Assert.Equal(1, PlayerPrefs.GetInt("euAgree", 0));
        Assert.Equal("0", Npa());
        Assert.True(MainGame.Instance.cardsObj.activeSelf);
        Assert.Null(Dialog());

        Program.Click("TestAggryment");
        Program.Click("ClickAgreeCancelButton");
        Assert.Equal(0, PlayerPrefs.GetInt("euAgree", 1));
        Assert.Equal("1", Npa());

        // ja gives the Japanese texts, while fr maps to SystemLanguage.Unknown, which must fall
        // back to the English CSV.
        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        Program.Click("TestAggryment");
        Program.Play(.1f);
        AssertTexts("ja");
        Program.Click("ClickCloseButton");
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        Program.Click("TestAggryment");
        Program.Play(.1f);
        AssertTexts("en");
    }

    [Fact]
    public void RewardedVideoNeedsConsentAndGrantsOneReward()
    {
        Program.Click("ClickCloseButton");
        Program.Click("TestMoviePlay");
        Assert.NotNull(Dialog());
        Program.Play(.1f);
        Assert.DoesNotContain("RewardBasedVideoAd shown", Take());

        Program.Click("ClickAgreeButton");
        // The load answers one frame later, so the video is ready before it is requested.
        Program.Play(.1f);
        Program.Click("TestMoviePlay");
        // The show answers on the next frame with opening, reward and close in turn, so exactly
        // one reward is counted.
        Program.Play(.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("AdsReward", 0));
        Assert.False(AdmobManager.Instance.rewardButton.activeSelf);
        Program.Play(.1f);
        Assert.True(AdmobManager.Instance.rewardButton.activeSelf);
    }

    [Fact]
    public void InterstitialIsShownAndLoadsRetry()
    {
        Program.Click("TestInterPlay");
        // Two frames let the reload after the first show finish before the second click.
        Program.Play(.2f);
        Program.Click("TestInterPlay");
        Assert.Equal(2, Take().Split("InterstitialAd shown").Length - 1);

        Application.Quit();
        // A release build with a network must load ads by itself: the interstitial within a frame,
        // the video within 1.2 seconds more, and none once the network is gone.
        UnityEngine.Debug.isDebugBuild = false;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Program.Launch();
        Take();
        Program.Play(.1f);
        Assert.Contains("InterstitialAd load", Take());
        Program.Play(1.2f);
        Assert.Contains("RewardBasedVideoAd load", Take());
        Application.internetReachability = NetworkReachability.NotReachable;
        Program.Play(3f);
        Assert.DoesNotContain("RewardBasedVideoAd load", Take());
    }

    [Fact]
    public void SoundsPlayOnSourcesThatOutliveTheGame()
    {
        Program.Click("TestBgmPlay");
        // Quit destroys even the kept Sound object, so the next call must build the sources again.
        Application.Quit();
        Program.Launch();
        Program.Click("TestBgmPlay");
        Program.Click("TestSePlay");
        string heard = Take();
        Assert.Contains("sound bgm0 playing in a loop", heard);
        Assert.Contains("sound se0 played", heard);
        // Two sources on the rebuilt Sound object plus the one on Sounds make 3.
        Assert.Equal(3, Object.FindObjectsOfType<AudioSource>().Length);
    }

    [Fact]
    public void SceneChangeFadesOverTheNewScene()
    {
        MainGame first = MainGame.Instance;
        GameObject image = GameObject.Find("ChangeSceneObj").transform.Find("Image").gameObject;
        CanvasGroup fade = image.GetComponent<CanvasGroup>();
        Program.Click("MySceneLoad:Action");
        // Waits at most ten frames for the reload, which shows when Instance finds a new MainGame.
        for (int i = 0; i < 10 && MainGame.Instance == first; i++)
        {
            Program.Play(.1f);
        }
        Assert.NotSame(first, MainGame.Instance);
        Assert.True(image.activeSelf);
        // The image must fully cover the new scene, then fade to 0 and be hidden within a second.
        Assert.Equal(1f, fade.alpha);
        Program.Play(1f);
        Assert.Equal(0f, fade.alpha);
        Assert.False(image.activeSelf);
    }

    [Fact]
    public void RankingButtonPlaysItsSoundAndOpensTheLeaderboard()
    {
        // The click must reach RankingButton, whose press plays the button sound and then opens
        // the leaderboard.
        Program.Click("OnMouseDown");
        Assert.EndsWith("sound se0 played\nleaderboard opened\n", Take());
    }
}

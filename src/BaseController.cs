/*
 * Test hooks for buttons. Each method plays a sound, shows an ad or opens the agreement canvas
 * through the shared instances.
 */
using UnityEngine;

public class BaseController : MonoBehaviour {

    public void TestBgmPlay()
    {
        Sound.PlayBgm("bgm0");
    }

    public void TestSePlay()
    {
        Sound.PlaySe("se0");
    }

    public void TestInterPlay()
    {
        AdmobManager.Instance.PushInterstitial();
    }

    public void TestMoviePlay()
    {
        AdmobManager.Instance.pushAds();
    }

    public void TestAggryment()
    {
        GameObject obj = Instantiate(Resources.Load("Prefabs/EuAggrementCanvas")) as GameObject;
        obj.name = "EuAggrementCanvas";
    }
}

/*
 * Holds the cards object that other scripts show or hide, and counts granted video rewards in
 * PlayerPrefs under AdsReward.
 */
using UnityEngine;

public class MainGame : SingletonMonoBehaviour<MainGame> {

    public static MainGame the { get { return Instance; } }

    public GameObject cardsObj;

    public void SetCardsObjActive(bool active)
    {
        cardsObj.SetActive(active);
    }

    // Grants the reward of a watched video.
    public void GetAdsReward()
    {
        PlayerPrefs.SetInt("AdsReward", PlayerPrefs.GetInt("AdsReward", 0) + 1);
    }
}

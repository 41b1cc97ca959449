/*
 * Plays music and effects from Resources/Sound on two sources made on the first call: music loops,
 * and each new effect replaces the clip on the single effect source.
 */
using UnityEngine;

public static class Sound {

    static AudioSource bgmSource;
    static AudioSource seSource;

    // The sources sit on one object that survives scene loads, made again if it was destroyed.
    static void Prepare()
    {
        // Both sources sit on one object, so checking the music source alone covers both.
        if (bgmSource == null)
        {
            GameObject obj = new GameObject("Sound");
            Object.DontDestroyOnLoad(obj);
            bgmSource = obj.AddComponent<AudioSource>();
            bgmSource.loop = true;
            seSource = obj.AddComponent<AudioSource>();
        }
    }

    public static void PlayBgm(string name)
    {
        Prepare();
        bgmSource.clip = Resources.Load("Sound/" + name) as AudioClip;
        bgmSource.Play();
    }

    public static void PlaySe(string name)
    {
        Prepare();
        seSource.clip = Resources.Load("Sound/" + name) as AudioClip;
        seSource.Play();
    }
}

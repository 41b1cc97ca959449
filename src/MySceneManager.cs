/*
 * Runs a fade-out, scene load and fade-in on an overlay image. The manager persists across scenes,
 * so its coroutine keeps running after the load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class MySceneManager : SingletonMonoBehaviour<MySceneManager>{

    private GameObject ChangeSceneObj;

    public enum ScenenName
    {
        Action,
    }

	void Awake () {
        if (GameObject.Find("MySceneManager") == null)
        {
            gameObject.name = "MySceneManager";
        }
        else
        {
            Destroy(gameObject);
        }
	}

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // The overlay is the Image child of ChangeSceneObj. If that object is absent at Start,
        // ChangeSceneObj stays null and MySceneLoad fails.
        if (GameObject.Find("ChangeSceneObj") != null)
        {
            ChangeSceneObj = GameObject.Find("ChangeSceneObj").transform.Find("Image").gameObject;
        }
    }

    public void MySceneLoad(ScenenName scenenName)
    {
        StartCoroutine(MySceneLoadIenum(scenenName));
    }

    IEnumerator MySceneLoadIenum(ScenenName scenenName)
    {
        yield return null;

        switch (scenenName)
        {
            case ScenenName.Action:
                ChangeSceneObj.SetActive(true);
                // The fade to opaque takes 0.5 s, the same as the wait, so the scene switches
                // behind a covered screen.
                ChangeSceneObj.GetComponent<CanvasGroup>().DOFade(1f, .5f);
                yield return new WaitForSeconds(.5f);
                SceneManager.LoadScene("Action");
                // LoadScene completes on the next frame, so the fade back runs while the new scene
                // appears.
                ChangeSceneObj.GetComponent<CanvasGroup>().DOFade(0f, .5f);
                yield return new WaitForSeconds(.5f);
                ChangeSceneObj.SetActive(false);
                break;
            default:
                break;
        }
    }
}

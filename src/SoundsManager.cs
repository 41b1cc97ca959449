/*
 * Publishes the most recently awakened instance in a static field.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

    public static SoundsManager the;

    public AudioSource buttonsSound;

    void Awake()
    {
        the = this;
    }
}

using UnityEngine;

public abstract class GameButton : MonoBehaviour {

    public abstract void PressAction();

    // Unity sends this when the player clicks the button's collider.
    public void OnMouseDown()
    {
        PressAction();
    }
}

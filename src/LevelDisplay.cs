/*
 * Shows the sprite Resources/levels/<scene index - 1> on this object's SpriteRenderer; Dell
 * destroys the object after one second.
 */
using UnityEngine;

public class LevelDisplay : MonoBehaviour {

    public Sprite spr;

	// Use this for initialization
	void Start () {
        spr = Resources.Load<Sprite>("levels/" + ((Application.loadedLevel - 1).ToString()));
        GetComponent<SpriteRenderer>().sprite = spr;
	}


    public void Dell()
    {
        Destroy(gameObject,1);
    }
}

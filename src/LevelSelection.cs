/*
 * Runs the level-select screen by raycasting from the mouse each frame. Awake unlocks entries from
 * the saved LevelOpen count, and Start previews level1. A click either picks a level (any collider
 * other than the back and play buttons, chosen by its object name), goes back one scene, or loads
 * the picked scene by name.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

    public bool check;

    public GameObject backBtn, playBtn, loading;
    public GameObject image;
    RaycastHit hit;

    public GameObject[] levels;

    Sprite changeImage;

    [Range(0,10)]
    public int levelOpen;

    public AudioClip bsound;

    string leveltoload;
	
	void Awake () {
        Debug.Log(PlayerPrefs.GetInt("LevelOpen"));

        // Clamps LevelOpen to 1..10: an unset or 0 value becomes 1, and 11 or more becomes 10.
        if (PlayerPrefs.GetInt("LevelOpen") == 0)
        {
            PlayerPrefs.SetInt("LevelOpen", 1);
        }

        if (PlayerPrefs.GetInt("LevelOpen") >= 11)
        {
            PlayerPrefs.SetInt("LevelOpen", 10);
        }

        levelOpen = PlayerPrefs.GetInt("LevelOpen");

        // With LevelOpen 3, levels[0] to levels[2] get clickable colliders and hidden sprites;
        // levels must hold at least levelOpen entries.
        for (int i = 0; i < levelOpen; i++)
        {
            levels[i].GetComponent<BoxCollider>().enabled = true;
            levels[i].GetComponent<SpriteRenderer>().enabled = false;
        }
	}
	
	// Use this for initialization
	void Start () {
        changeImage = Resources.Load<Sprite>("levelselection/level1");
        image.GetComponent<SpriteRenderer>().sprite = changeImage;
        leveltoload = "level1";
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }

        check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);

        if (check && Input.GetMouseButtonDown(0))
        {
            audio.PlayOneShot(bsound);
            if (hit.collider != null && hit.collider.gameObject != backBtn && hit.collider.gameObject != playBtn)
            {
                // The collider's name serves as both the preview sprite name and the scene name
                // that play loads.
                leveltoload = hit.collider.name;
                changeImage = Resources.Load<Sprite>("levelselection/" + leveltoload);
                image.GetComponent<SpriteRenderer>().sprite = changeImage;
                Debug.Log(leveltoload);

            }
            if (hit.collider.gameObject == backBtn)
            {
                Application.LoadLevel(Application.loadedLevel - 1);
            }
            if (hit.collider.gameObject == playBtn)
            {
                
                Application.LoadLevel(leveltoload);
                loading.SetActive(true);
            }

        }
	}
}

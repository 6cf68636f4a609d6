using UnityEngine;

/// <summary>
/// Plays the clip on the man object whenever any collider enters this trigger.
/// </summary>
public class mananimate : MonoBehaviour {
	public GameObject man;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider col)
	{
		Debug.Log("Entered");
		// The man object needs a legacy Animation component holding a clip named "Take 001".
		man.animation.Play("Take 001");
	}
}

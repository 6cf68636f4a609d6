using UnityEngine;

public class TargetPod : MonoBehaviour {


    public GameObject arrowTarget;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns every frame to face arrowTarget, which must be assigned.
        transform.LookAt(arrowTarget.transform);
	}
}

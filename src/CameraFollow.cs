using UnityEngine;

/// <summary>
/// The main camera follows its current target from behind and above; ChangeTarget moves it on to
/// the next one.
/// </summary>
public class CameraFollow : MonoBehaviour {

    public Transform[] targets;
    public Vector3 offset = new Vector3(0, 8, -12);
    int current;

	// Update is called once per frame
	void Update () {
        transform.position = targets[current].position + offset;
        transform.LookAt(targets[current]);
	}

    void ChangeTarget()
    {
        current = (current + 1) % targets.Length;
    }
}

using UnityEngine;

/// <summary>
/// Turns the vehicle about its up axis from the horizontal axis.
/// </summary>
public class Rotation : MonoBehaviour {

    public float turnSpeed = 60f;

	// Update is called once per frame
	void Update () {
        transform.rotation = Quaternion.AngleAxis(Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, Vector3.up) * transform.rotation;
	}
}

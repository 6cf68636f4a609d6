using UnityEngine;

/// <summary>
/// Drives the vehicle forward and back; its speed follows the vertical axis while it is enabled
/// and not paused.
/// </summary>
public class CarController : MonoBehaviour {

    public float maxSpeed = 10f;
    public float acceleration = 3f;
    float speed;
    bool paused;

	// Update is called once per frame
	void Update () {
        if (paused)
        {
            return;
        }
        speed += (Input.GetAxis("Vertical") * maxSpeed - speed) * acceleration * Time.deltaTime;
        transform.position += transform.forward * (speed * Time.deltaTime);
	}

    public void Pause(bool a)
    {
        paused = a;
    }

    public void Default()
    {
        paused = false;
        speed = 0;
    }

    public void ApplyBreaks()
    {
        speed = 0;
    }
}

/*
 * Parks a vehicle once it drives over a collider named "Parking2". Each frame Update casts a ray
 * 20 units along the object's local down axis. On the first such hit it snaps the object onto
 * parkingRef, hides the guidance objects and starts Delay. Delay halts driving, waits, then hands
 * the scene to Excavator_parking and the camera.
 */
using UnityEngine;
using System.Collections;

public class Detection2 : MonoBehaviour {

    RaycastHit hit;
    public GameObject parking;
    public GameObject parkingRef;
    /// <summary>
    /// Set on the first Parking2 hit so that the snap and the coroutine run only once.
    /// </summary>
    bool parked;
    public GameObject Arrow;

    public GameObject Excavator_parking;
    Camera cam;
    // Use this for initialization
    void Start () {
        cam = GameObject.FindWithTag("MainCamera").camera;
    }
	
	// Update is called once per frame
	void Update () {
	    
        Vector3 up = transform.TransformDirection(Vector3.up);

        bool result = Physics.Raycast(transform.position, -up, out hit, 20);

        if (result)
        {
            if (hit.collider.name == "Parking2" && parked == false)
            {
                rigidbody.isKinematic = true;
                transform.position = new Vector3(parkingRef.transform.position.x, transform.position.y, parkingRef.transform.position.z);
                transform.rotation = parkingRef.transform.rotation;
                Arrow.SetActive(false);
                parked = true;
                parking.SetActive(false);
                StartCoroutine("Delay", 3);
            }


        }

    }

    IEnumerator Delay(float t)
    {
        GetComponent<CarController>().Pause(true);
        GetComponent<Rotation>().enabled = false;
        yield return new WaitForSeconds(t);
        Excavator_parking.SetActive(true);
        GameObject.FindGameObjectWithTag("MainCamera").SendMessageUpwards("ChangeTarget");
        
    }
}

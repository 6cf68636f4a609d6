/*
 * Moves a traffic vehicle around a closed loop of waypoints, taken in order from the children of
 * pathsGiven. Each frame it looks 10 units ahead for a collider tagged "trafficcollider" and, on a
 * hit, holds still for 5 seconds. It also stops when the "dialogcalled" preference is 1 or when
 * CharterScript.isCaught is set.
 */
using UnityEngine;
using System.Collections;

public class Trafic : MonoBehaviour {

    public static bool isCaught;
    private bool isFrontPolice;
	public float speed;
    public GameObject[] Targets;
    public GameObject pathsGiven;
    bool isComplete;
    int counter;
    public bool isCollideWithPoliceCar;
    
    public GameObject temp;
    public GameObject[] trafficHardles;
    RaycastHit hit;
    bool isFrontCar;
	void Start () 
	{
        CharterScript.isCaught = false;
        isFrontPolice = false;
        // Targets is rebuilt from pathsGiven's children, so pathsGiven needs at least one child
        // before Move indexes into it.
        Targets = new GameObject[pathsGiven.transform.childCount];

        for (int i = 0; i < pathsGiven.transform.childCount; i++)
        {
            Targets[i] = pathsGiven.transform.GetChild(i).gameObject;
        }
        counter = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
        Vector3 fwd = transform.TransformDirection(Vector3.forward)*8;
        Debug.DrawRay(transform.position, fwd, Color.red);
        if (Physics.Raycast(transform.position ,fwd, out hit,10) && hit.collider.gameObject.tag == "trafficcollider")
        {

            isFrontCar = true;
            
            StartCoroutine(AgainStart());
        }
        // Speed is worked out again every frame, so the end dialogs freeze traffic and
        // Btn_Resume's reset to 0 starts it again.
        if (PlayerPrefs.GetInt("dialogcalled") == 1)
        {
            speed = 0.0f;
        }
        else
        {
            speed = 0.5f;
        }

       




        if(CharterScript.isCaught == false)
        {
            if (isFrontCar == false)
            {
                Move();
            }
        }
	}

    IEnumerator AgainStart()
    {
        if (isFrontCar == true)
        {
            yield return new WaitForSeconds(5);
            isFrontCar = false;
        }
       
    }

    public void Move()
    {
        if (isCollideWithPoliceCar == false)
        {

            // Advances speed units along the current facing each frame, then turns toward the
            // target with a Slerp factor of Time.deltaTime * 6.
            transform.position += transform.forward * speed;

            Quaternion rotation = Quaternion.LookRotation(Targets[counter].transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 6);

            // Within 3 units the next waypoint is taken; with 4 targets, reaching index 3 wraps
            // counter back to 0 and closes the loop.
            if (Vector3.Distance(Targets[counter].transform.position, transform.position) < 3.0f)
            {
                counter++;
                if (counter == Targets.Length)
                {
                    counter = 0;
                }
            }
            else
            if (isComplete == true)
            {
                if ((Vector3.Distance(Targets[counter].transform.position, transform.position)) < 0.1f)
                {
                    counter = 0;
                    if (counter == 0)
                    {
                        isComplete = false;
                    }
                }
            }
        }
        else
        {
            
        }
    }
}

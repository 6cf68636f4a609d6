/*
 * Sets up the playable vehicles. Start freezes the dumper's physics and leaves active only the
 * excavator chosen by the "choice" preference, and ChangeCar later hands control to the dumper.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour {
    public GameObject excavator1,excavator2,dumper;
    public GameObject[] exc;
    // Use this for initialization
	void Start () 
    {
        dumper.rigidbody.isKinematic = true;
        ActiveExc();
        GetComponent<AudioListener>().enabled = true;
	}
    public void ActiveExc()
    {
        for(int i = 0; i < exc.Length; i++)
        {

            // With choice 1 and three entries, exc[0] and exc[2] are deactivated and exc[1] stays
            // as it was.
            if (i != PlayerPrefs.GetInt("choice"))
            {
                exc[i].SetActive(false);
            }
            else
            {

            }
        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void ChangeCar()
    {
        dumper.rigidbody.isKinematic = false;
        dumper.GetComponent<CarController>().enabled = true;
        dumper.GetComponent<CarController>().Default();
        dumper.GetComponent<Rotation>().enabled = true;
    }

    public void ApplyBreaks(bool a)
    {
        excavator1.SendMessage("ApplyBreaks");
        dumper.SendMessage("ApplyBreaks");
    }
}

/*
 * Switches between two lights, so that active shows Light2 and hides Light1, and it spins Light2
 * about the z axis at 1000 degrees per second.
 */
using UnityEngine;

public class GoalLightScript : MonoBehaviour {

    public GameObject Light1;
    public GameObject Light2;

    // Use this for initialization
    void Start () {
	
	}

    public void SetLightActive(bool isActive)
    {
        if (isActive)
        {
            Light1.SetActive(false);
            Light2.SetActive(true);
        }
        else
        {
            Light1.SetActive(true);
            Light2.SetActive(false);
        }
    }

	
	// Update is called once per frame
	void Update () {
        Light2.transform.Rotate(Vector3.forward * Time.deltaTime * 1000);
    }
}

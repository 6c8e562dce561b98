using UnityEngine;
using System.Collections;

public class ParticlesSparkScript : MonoBehaviour {

    public float _timer = 0;
	// Use this for initialization
	void Start () {
        // The object destroys itself _timer seconds after it starts, so whoever spawns it needn't
        // clean up.
        StartCoroutine(AutoDestruct());
    }

    System.Collections.IEnumerator AutoDestruct()
    {
        
        yield return new WaitForSeconds(_timer);
        Destroy(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

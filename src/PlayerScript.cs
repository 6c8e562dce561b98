/*
 * Plays the HitPlayer sound when the assigned puck hits this object, and whenever any contact ends
 * it zeroes the velocity of the first Rigidbody2D on this object or its children.
 */
using UnityEngine;
using Assets.Main.src.app.model;

public class PlayerScript : MonoBehaviour {

    public GameObject _puck;
    
	// Use this for initialization
	void Start () {
	
	}


    void OnCollisionEnter2D(Collision2D coll)
    {
        Debug.Log(coll.gameObject.name);
        if (coll.gameObject == _puck)
        {
            SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.HitPlayer);
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        gameObject.GetComponentInChildren<Rigidbody2D>().velocity = Vector2.zero;
    }

	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Plays the HitWall sound when the assigned puck hits this wall, and while the puck stays in
 * contact pushes it toward the world origin.
 */
using UnityEngine;
using Assets.Main.src.app.model;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class WallScript : MonoBehaviour {

    public GameObject _puck;

	// Use this for initialization
	void Start () {
	
	}
    void OnCollisionEnter2D(Collision2D coll)
    {
        Debug.Log(coll.gameObject.name);
        if (coll.gameObject == _puck)
        {
            SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.HitWall);
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject == _puck)
            {
                var puckPos = _puck.transform.position;
                var destination = Vector3.zero - puckPos;
                // The force grows with distance from the origin: a puck at (3,4,0) gets
                // (-300,-400,0) on each contact step.
                _puck.GetComponentInChildren<Rigidbody2D>().AddForce(destination * 100);
            }
        }
    // Update is called once per frame
    void Update () {
	
	}
}

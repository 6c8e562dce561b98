/*
 * Catches the ball named "Bumper" when it enters this trigger and flags it as in the hole. Once
 * its velocity components drop within ±40, it tweens the ball onto the hole's local position at
 * 0.9 scale over 0.5 seconds. The completion callback resets the ball's local position, hides
 * Borders and clears both flags, so another catch can follow.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class Hole : MonoBehaviour
{
    public GameObject Borders;
    GameObject _chytenaGulicka;
    /// <summary>
    /// Keeps Update from starting a second tween while one is running for the caught ball.
    /// </summary>
    bool _spadla = false;

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Borders appear for any collider that enters, not only the ball.
        Borders.SetActive(true);
        if (coll.name == "Bumper")
        {
            _chytenaGulicka = coll.gameObject;
            _chytenaGulicka.GetComponent<Bumper>()._spadlaDoDiery = true;
        }
    }

    void SpadolDoDiery(TweenEvent e)
    {
        // The tween passes the caught ball as its single parameter, so parms[0] is that
        // GameObject.
        if (e.parms != null)
        {
            (e.parms[0] as GameObject).transform.localPosition = new Vector3(0, 0, -1);
            Borders.SetActive(false);
            _chytenaGulicka.GetComponent<Bumper>()._spadlaDoDiery = false;
            _chytenaGulicka = null;
            _spadla = false;
        }
       
    }
	// Update is called once per frame
	void Update () {
        if (_chytenaGulicka != null && !_spadla)
        {
            if (_chytenaGulicka.GetComponent<Rigidbody2D>().velocity.x > 40 || _chytenaGulicka.GetComponent<Rigidbody2D>().velocity.x < -40
           || _chytenaGulicka.GetComponent<Rigidbody2D>().velocity.y > 40 || _chytenaGulicka.GetComponent<Rigidbody2D>().velocity.y < -40) {

            } else
            {
                _spadla = true;
                // The ball is given to OnComplete so that SpadolDoDiery can read it back from
                // e.parms.
                HOTween.To(_chytenaGulicka.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(0.9f, 0.9f, 1f)).Prop("localPosition", transform.localPosition ).OnComplete(SpadolDoDiery, _chytenaGulicka));
            }
             
        }
	}
}

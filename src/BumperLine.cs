using UnityEngine;

public class BumperLine : MonoBehaviour
{
    #region Instrukce

    // Use this for initialization
    #endregion

    void Start()
    {

    }

    void OnCollisionEnter2D(Collision2D coll)
    {

        // Collision2D seems to record a register for each coliding bodies
        Debug.Log("Detected collision between " + this.gameObject.name + " and " + coll.collider.name);
        Debug.Log("There are " + coll.contacts.Length + " point(s) of contacts");
        Debug.Log("Their relative velocity is " + coll.relativeVelocity);

        // Destroys this object only when hit by an object named exactly "Bumper". Other collisions
        // are only logged.
        if (coll.gameObject.name == "Bumper")
        {
            Destroy(gameObject);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}

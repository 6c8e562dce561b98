/*
 * Exposes _alpha, which tints the Image sprite's transparency, and spawns a ParticleSparks copy at
 * the puck's position and rotation on every collision.
 */
using UnityEngine;

public class PuckScript : MonoBehaviour
{

    public GameObject Image;
    public GameObject Shadow;
    public GameObject PartcleSystemShadow;
    public GameObject ParticleSparks;
    float m_alpha = 1f;
    public float _alpha
    {
        get
        {
            return m_alpha;
        }
        set
        {
            // The setter writes the SpriteRenderer's color alpha each time, while the getter
            // returns only the cached value.
            m_alpha = value;
            Color color = Image.GetComponent<SpriteRenderer>().color;
            color.a = value;
            Image.GetComponent<SpriteRenderer>().color = color;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        Instantiate(ParticleSparks, transform.position, transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

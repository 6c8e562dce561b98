/*
 * Scatters every child UI Image randomly over a 600 by 856 area at start. Each frame it then
 * drifts each image up 0.1 and spins it 5 degrees per second. Any image above y 450 wraps back to
 * y -450 at a new random x.
 */
using System;
using UnityEngine;

public class ParticleHelper : MonoBehaviour
{
    void Start()
    {
        foreach (UnityEngine.UI.Image img in GetComponentsInChildren<UnityEngine.UI.Image>())
        {
            img.transform.localPosition = new Vector3(UnityEngine.Random.Range(-300, 300), UnityEngine.Random.Range(-428, 428));
        }
    }

    void Update()
    {
        foreach (UnityEngine.UI.Image img in GetComponentsInChildren<UnityEngine.UI.Image>())
        {
            if (img.transform.localPosition.y > 450)
            {
                img.transform.localPosition = new Vector3(UnityEngine.Random.Range(-300, 300), -450);
            }
            img.transform.localPosition = new Vector3(img.transform.localPosition.x, img.transform.localPosition.y + 0.1f);
            img.transform.Rotate(Vector3.forward, Time.deltaTime * 5);
        }
    }
}

using UnityEngine;

/// <summary>
/// Holds the line and arrow parts that Bumper scales and places while aiming.
/// </summary>
public class Pointer : MonoBehaviour {
    public GameObject PointerLine;
    public GameObject PointerArrow;
    #region Instrukce

    // Use this for initialization
    #endregion
    void Start () {
        
    }

    // Update is called once per frame
    void Update () {

    }
}

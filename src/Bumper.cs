/*
 * Drives a drag-and-release launch of a ball with a Rigidbody2D. Update treats the ball as at rest
 * once both velocity components are within ±20: it zeroes the velocity and shows a spinning
 * loader, unless Hole has set _spadlaDoDiery. A press within 45 units of the resting ball arms it.
 * A release more than 30 units away and not over the ball pushes it opposite to the drag. While
 * the ball is armed, ShowArrowPointer aims an arrow sprite.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Bumper : MonoBehaviour
{


    public GameObject LoaderSprite;
    public GameObject PointerSprite;
    /// <summary>
    /// True while the ball rests with its loader shown; only in this state can a press arm a
    /// launch.
    /// </summary>
    bool _isLoaderActive = false;
    bool _isBallActivated = false;
    /// <summary>
    /// Set and cleared by Hole; while it is true a resting ball gets no loader, so it cannot be
    /// armed.
    /// </summary>
    public bool _spadlaDoDiery = false;
    /// <summary>
    /// Cap on the drag distance in world units, shared by the launch force and the arrow length.
    /// </summary>
    float _maxPointer = 150;

    #region Instrukce

    // Use this for initialization
    #endregion
    void Start()
    {

    }



    void MouseDown()
    {
        _isBallActivated = true;
    }

    void MouseUp()
    {
        Debug.Log("MouseUp is ball activated " + _isBallActivated);
        if (_isBallActivated)
        {
            _isBallActivated = false;
            Vector3 ballPos = transform.position;
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 destination = mousePos - ballPos;
            var magnitude = destination.magnitude;
            if (magnitude > _maxPointer)
            {
                magnitude = _maxPointer;
            }
            // The force points away from the drag and scales with its capped length times 500; a
            // 200-unit drag to the right is capped to 150 and pushes left with 75000.
            GetComponent<Rigidbody2D>().AddForce(destination.normalized * magnitude * 500 * -1);
            Debug.Log(destination.magnitude);
        }
    }

    #region Methody

    void _activateLoader()
    {
        LoaderSprite.SetActive(true);
        // From animates the loader from scale 2 back to its current scale over 0.4 seconds, so it
        // pops in shrinking.
        HOTween.From(LoaderSprite.transform, 0.4f, "localScale", new Vector3(2f, 2f, 2f));


    }

    void ShowArrowPointer()
    {
        Vector3 ballPos = transform.position;
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 destination = mousePos - ballPos;
        // Drags under 30 units show no arrow, the same threshold below which a release does not
        // launch.
        var isFar = destination.magnitude > 30;
        if (_isBallActivated && isFar)
        {
            PointerSprite.SetActive(true);
            PointerSprite.transform.position = new Vector3(transform.position.x, transform.position.y);
            _rotateToMouse();
        }
        else
        {
            PointerSprite.SetActive(false);
        }
    }

    void _rotateToMouse()
    {
        // LookRotation keeps the sprite's forward and sets its up to the vector from the cursor to
        // the pointer, so the arrow faces away from the cursor, along the launch direction.
        Quaternion rotation = Quaternion.LookRotation(
           PointerSprite.transform.forward,
            PointerSprite.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition));
        PointerSprite.transform.rotation = rotation;

        Vector3 ballPos = transform.position;
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 destination = mousePos - ballPos;
        var magnitude = destination.magnitude;
        if (magnitude > _maxPointer)
        {
            magnitude = _maxPointer;
        }
        // The line's y scale grows with the drag beyond 30 units: at the 150 cap it is (150-30)/3
        // = 40, and at 60 units it is 10.
        PointerSprite.GetComponent<Pointer>().PointerLine.transform.localScale = new Vector3(1, (magnitude - 30) / 3, 1);
        PointerSprite.GetComponent<Pointer>().PointerLine.transform.localPosition = new Vector3(0, -30, 0);
        PointerSprite.GetComponent<Pointer>().PointerArrow.transform.localPosition = new Vector3(0, -15, 0);

    }



    #endregion


    void Update()
    {
        LoaderSprite.transform.Rotate(new Vector3(0, 0, -90 * Time.deltaTime));

        // Any velocity component beyond ±20 counts as moving, and the loader is hidden.
        if (GetComponent<Rigidbody2D>().velocity.x > 20 || GetComponent<Rigidbody2D>().velocity.x < -20
            || GetComponent<Rigidbody2D>().velocity.y > 20 || GetComponent<Rigidbody2D>().velocity.y < -20)
        {
            if (_isLoaderActive == true)
            {
                _isLoaderActive = false;
                LoaderSprite.SetActive(false);
            }
        }
        else
        {
            if (!_isLoaderActive)
            {
                // This runs on the first slow frame. While the ball is in a hole the loader stays
                // off, so velocity is zeroed on every slow frame.
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                if (!_spadlaDoDiery)
                {
                    _isLoaderActive = true;
                    _activateLoader();
                }
              

            }


        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 ballPos = transform.position;
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 destination = mousePos - ballPos;
            // The press must land within 45 units of the ball's centre, and the ball must be at
            // rest.
            var isClose = destination.magnitude < 45;
            if (isClose && _isLoaderActive)
            {
                MouseDown();
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
           
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            Vector3 ballPos = transform.position;
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 destination = mousePos - ballPos;
            var isFar = destination.magnitude > 30;
            // A launch happens only when the point under the cursor hits no collider or a collider
            // on another object, never the ball itself.
            if ((hit.collider == null || (hit.collider != null && hit.collider.gameObject != gameObject)))
            {
                if (isFar)
                {
                    MouseUp();
                }
           
            }
        
            // Every release disarms the ball, even without a launch, so the next drag must start
            // near the ball again.
            _isBallActivated = false;

        }
        // Called after input handling each frame, so the arrow follows the armed state set this
        // frame.
        ShowArrowPointer();
    }
}

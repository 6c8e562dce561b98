/*
 * Runs one air-hockey match. Each frame it reads touches or the mouse into target positions,
 * clamps each striker to its half of the table, moves the strikers through their rigidbodies, caps
 * the puck's speed and checks whether the puck passed the top or bottom wall. Input is ignored
 * until the opening tap-to-pause tween completes, and the play layer is hidden while any popup is
 * open. With AI on, the top striker chases the puck through DOTween instead of touches. A goal
 * updates the score texts and GameModel, and plays lights, particles, a text animation and sounds.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Main.src.app.model;
using Assets.Main.src.app.storage;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class LevelEngineAir : MonoBehaviour
{
    /// <summary>
    /// When true, MoveAI drives striker 2 and top-half touches never move it; LevelScreenView sets
    /// this to the inverse of its multiplayer flag.
    /// </summary>
    public bool _isAIEnabled = false;
    public GameObject _player1;
    public GameObject _player2;
    public GameObject _puck;
    public GameObject _wallTop;
    public GameObject _wallBottom;
    public GameObject _wallLeft;
    public GameObject _wallRight;
    public GameObject _score1Text;
    public GameObject _score2Text;
    public GameObject _light1;
    public GameObject _light2;
    public GameObject _goalText1;
    public GameObject _goalText2;
    public GameObject _goalParticleBlue;
    public GameObject _goalParticleRed;
    public GameObject _particleFlash;
    public GameObject _optionsButton;
    public GameObject _mask1;
    public GameObject _mask2;
    public GameObject _tapToPause;

    private int m_score1 = 0;
    private int m_score2 = 0;

    public int _maxScore = 7;
    /// <summary>
    /// World-unit offset that is added for striker 1 and subtracted for striker 2, so each striker
    /// sits ahead of the finger rather than under it. For example, a touch at world y -200 targets
    /// y -165.
    /// </summary>
    private int m_cursorShift = 35;

    private Vector3 m_player1Position;
    private Vector3 m_player1PositionTouch;
    private Vector3 m_player2Position;
    private Vector3 m_player2PositionTouch;

    /// <summary>
    /// Active touches for each half, matched by fingerId. The last entry in each list steers that
    /// side's striker.
    /// </summary>
    private List<Touch> m_touches1 = new List<Touch>();
    private List<Touch> m_touches2 = new List<Touch>();

    /// <summary>
    /// Set on a goal. While either flag is set, CheckGoal returns at once, so one crossing of a
    /// wall scores only once.
    /// </summary>
    private bool m_isGoal1 = false;
    private bool m_isGoal2 = false;
    private bool m_isGameInicialized = false;
    private bool m_isLayerActive = true;
    private bool m_isGameOver = false;
    public readonly strange.extensions.signal.impl.Signal SignalGameOver = new strange.extensions.signal.impl.Signal();
    public readonly strange.extensions.signal.impl.Signal SignalOptionsClick = new strange.extensions.signal.impl.Signal();

    void Awake()
    {
        _optionsButton.GetComponentInChildren<ButtonIngameScript>().OnItemClicked.AddListener(PointerDownOptionsButton);

    }

	void Start () {
        // Starting both the position and the target at the scene positions keeps the strikers from
        // jumping before the first input arrives.
        m_player1Position = _player1.transform.position;
        m_player1PositionTouch = _player1.transform.position;
        m_player2Position = _player2.transform.position;
        m_player2PositionTouch = _player2.transform.position;


        InitGame();

	}

    public void InitGame()
    {
        _tapToPause.SetActive(true);
        // Slides the overlay 10 units right over one second. Its completion callback is what sets
        // m_isGameInicialized, so the match takes no input until then.
        _tapToPause.transform.DOMoveX(_tapToPause.transform.localPosition.x + 10, 1, false).OnComplete(InitGameComplete).SetEase(Ease.OutBack);
       
    }

    private void InitGameComplete()
    {
        _tapToPause.SetActive(false);
        m_isGameInicialized = true;
    }

    void PointerDownOptionsButton(GameObject obj1)
    {
        SignalOptionsClick.Dispatch();
    }

    void RefresScore()
    {
        _score1Text.GetComponentInChildren<Text>().text = m_score1.ToString();
        _score2Text.GetComponentInChildren<Text>().text = m_score2.ToString();
        GameModel.Instance._currentScore1 = m_score1;
        GameModel.Instance._currentScore2 = m_score2;
    }

    void UpdateTouches()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Vector3 point = new Vector3(Camera.main.ScreenToWorldPoint(touch.position).x, Camera.main.ScreenToWorldPoint(touch.position).y, 0);
            
            if (touch.phase == TouchPhase.Began)
            {
                // The side is chosen once, when the touch begins, by the sign of world y. A finger
                // that starts on the lower half keeps steering striker 1 even after it crosses the
                // centre.
                if (point.y < 0)
                {
                    m_touches1.Add(touch);
                } else
                {
                    m_touches2.Add(touch);
                }
            } else
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                RemoveTouchFromTouches(touch);
            } else
            {
                UpdateTouchPositionInTouches(touch);
            }

        } 

        if (m_touches1.Count > 0)
        {
            // Uses the newest touch on each side, so with two fingers on one half the later one
            // steers. For example, a touch at world (40, -200) gives a target of (40, -165).
            m_player1PositionTouch = new Vector3(Camera.main.ScreenToWorldPoint(m_touches1[m_touches1.Count - 1].position).x, Camera.main.ScreenToWorldPoint(m_touches1[m_touches1.Count - 1].position).y + m_cursorShift, 0);
        }
        // With AI on, top-half touches are still tracked, but they never change striker 2's
        // target.
        if (m_touches2.Count > 0 && !_isAIEnabled)
        {
            m_player2PositionTouch = new Vector3(Camera.main.ScreenToWorldPoint(m_touches2[m_touches2.Count - 1].position).x, Camera.main.ScreenToWorldPoint(m_touches2[m_touches2.Count - 1].position).y - m_cursorShift, 0);
        }

	}

    void RemoveTouchFromTouches(Touch touch)
    {
        for (int i = m_touches1.Count - 1; i >= 0; i--)
        {
            if (touch.fingerId == m_touches1[i].fingerId)
            {
                m_touches1.Remove(m_touches1[i]);
            }
        }
        for (int i = m_touches2.Count - 1; i >= 0; i--)
        {
            if (touch.fingerId == m_touches2[i].fingerId)
            {
                m_touches2.Remove(m_touches2[i]);
            }
        }
    }

    void UpdateTouchPositionInTouches(Touch touch)
    {
        // Touch is a struct, so the stored copy has to be overwritten for the list to hold the new
        // position. The backward loops match the removal method and check both lists for the
        // fingerId.
        for (int i = m_touches1.Count - 1; i >= 0; i--)
        {
            if (touch.fingerId == m_touches1[i].fingerId)
            {
                m_touches1[i] = touch;
            }
        }
        for (int i = m_touches2.Count - 1; i >= 0; i--)
        {
            if (touch.fingerId == m_touches2[i].fingerId)
            {
                m_touches2[i] = touch;
            }
        }
    }

    /// <summary>
    /// The early returns make repeated calls with an unchanged value do nothing. This matters
    /// because Update calls this method every frame.
    /// </summary>
    public void SetPlayLayerEnabled(bool isEnabled)
    {
        if (isEnabled)
        {
            if (m_isLayerActive) return;
            m_isLayerActive = true;
            _player1.SetActive(true);
            _player2.SetActive(true);
            _puck.SetActive(true);
            _light1.SetActive(true);
            _light2.SetActive(true);
            _optionsButton.SetActive(true);
            _mask1.SetActive(true);
            _mask2.SetActive(true);
        } else
        {
            if (!m_isLayerActive) return;
            m_isLayerActive = false;
            _player1.SetActive(false);
            _player2.SetActive(false);
            _puck.SetActive(false);
            _light1.SetActive(false);
            _light2.SetActive(false);
            _optionsButton.SetActive(false);
            _mask1.SetActive(false);
            _mask2.SetActive(false);
        }
    }

    void Update()
    {
        // Any open popup hides the table and skips input, movement, the speed cap and goal checks
        // for that frame.
        if (ScreenHolder.Instance._openedPopups.Count > 0)
        {
            SetPlayLayerEnabled(false);
            return;
        }
        SetPlayLayerEnabled(true);

        if (m_isGameOver)
        {
            return;
        }
        if (!m_isGameInicialized)
        {
            return;
        }
        
        if (Input.touchSupported)
        {
            UpdateTouches();
        } else
        {
            // Without touch support, the mouse steers striker 1 only, with the same offset.
            // Striker 2 then moves only through the AI or stays at its last target.
            m_player1PositionTouch = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y + m_cursorShift, 0);
        }
        if (_isAIEnabled)
        {
            MoveAI();
        }

        // Targets are copied into positions, which MovePlayers then clamps. With AI on, striker
        // 2's position is left to the tween started in MoveAI.
        m_player1Position = m_player1PositionTouch; 
        if (!_isAIEnabled)
        {
            m_player2Position = m_player2PositionTouch;
        }
        
        MovePlayers();
        // Caps the puck's speed at 1100 and keeps its direction; for example, a velocity of (1500,
        // 0) becomes (1100, 0).
        _puck.GetComponent<Rigidbody2D>().velocity = Vector3.ClampMagnitude(_puck.GetComponent<Rigidbody2D>().velocity, 1100);
        CheckGoal();
	}

    void MoveAI() { 
        // While the puck is above y 10, the AI attacks. Otherwise it returns to 90 below the top
        // wall at the puck's x and glides there linearly over one second.
        if (_puck.transform.position.y > 10)
        {
            // Within 50 of the top wall, the AI reacts only when the puck is also within 50 of a
            // side wall, aiming 70 units to the puck's inner side. Between the side walls, no new
            // target is set.
            if (_puck.transform.position.y > _wallTop.transform.position.y - 50)
            {
                if (_puck.transform.position.x > _wallRight.transform.position.x - 50)
                {
                    m_player2PositionTouch = new Vector3(_puck.transform.position.x - 70, _puck.transform.position.y, 0);
                    DOTween.To(() => m_player2Position, x => m_player2Position = x, m_player2PositionTouch, .7f).SetEase(Ease.Linear);
                }
                else if (_puck.transform.position.x < _wallLeft.transform.position.x + 50)
                {
                    m_player2PositionTouch = new Vector3(_puck.transform.position.x + 70, _puck.transform.position.y, 0);
                    DOTween.To(() => m_player2Position, x => m_player2Position = x, m_player2PositionTouch, .7f).SetEase(Ease.Linear);
                }
            } else
            {
                // Aims 50 above the puck so contact pushes the puck downward; a puck at (30, 200)
                // gives a target of (30, 250), reached over 0.7 s.
                m_player2PositionTouch = new Vector3(_puck.transform.position.x, _puck.transform.position.y + 50, 0);
                DOTween.To(() => m_player2Position, x => m_player2Position = x, m_player2PositionTouch, .7f).SetEase(Ease.Linear);
            }
        } else
        {
            m_player2PositionTouch = new Vector3(_puck.transform.position.x, _wallTop.transform.position.y - 90, 0);
            DOTween.To(() => m_player2Position, x => m_player2Position = x, m_player2PositionTouch, 1.0f).SetEase(Ease.Linear);
        }

        
    }

    void MovePlayers()
    {
        // Striker 1 is kept between the bottom wall plus 50 and y 0, and 50 inside each side wall;
        // with the right wall at x 300, a target at x 320 becomes 250. Striker 2 is mirrored on
        // the top half.
        if (m_player1Position.y > 0)
        {
            m_player1Position.y = 0;
        }
        if (m_player1Position.y < _wallBottom.transform.position.y + 50)
        {
            m_player1Position.y = _wallBottom.transform.position.y + 50;
        }
        if (m_player1Position.x > _wallRight.transform.position.x - 50)
        {
            m_player1Position.x = _wallRight.transform.position.x - 50;
        }
        if (m_player1Position.x < _wallLeft.transform.position.x + 50)
        {
            m_player1Position.x = _wallLeft.transform.position.x + 50;
        }

        if (m_player2Position.y < 0)
        {
            m_player2Position.y = 0;
        }
        if (m_player2Position.y > _wallTop.transform.position.y - 50)
        {
            m_player2Position.y = _wallTop.transform.position.y - 50;
        }
        if (m_player2Position.x > _wallRight.transform.position.x - 50)
        {
            m_player2Position.x = _wallRight.transform.position.x - 50;
        }
        if (m_player2Position.x < _wallLeft.transform.position.x + 50)
        {
            m_player2Position.x = _wallLeft.transform.position.x + 50;
        }
        // Moving through the rigidbody rather than the transform lets the physics engine resolve
        // striker contacts with the puck.
        _player1.GetComponent<Rigidbody2D>().MovePosition(m_player1Position);
        _player2.GetComponent<Rigidbody2D>().MovePosition(m_player2Position);
    }

    void CheckGoal()
    {
        if (m_isGoal1 || m_isGoal2) return;
        // Passing above the top wall scores for player 1 and passing below the bottom wall scores
        // for player 2; the else allows at most one goal per call.
        if (_puck.transform.position.y > _wallTop.transform.position.y)
        {
            MakeGoal1();
        } else 
        if (_puck.transform.position.y < _wallBottom.transform.position.y)
        {
            MakeGoal2();
        }
    }

    /// <summary>
    /// Scores for player 1. It lights light 1, spawns red particles and a flash at light 1's local
    /// position under this object, refreshes the score, fades the puck, animates the goal text and
    /// plays two sounds.
    /// </summary>
    void MakeGoal1()
    {
        m_isGoal1 = true;
        m_score1++;
        _light1.GetComponentInChildren<GoalLightScript>().SetLightActive(true);
        GameObject particle1 = Instantiate(_goalParticleRed, this.transform.position, this.transform.rotation);
        particle1.transform.SetParent(gameObject.transform);
        particle1.transform.localPosition = _light1.transform.localPosition;
        GameObject particle2 = Instantiate(_particleFlash, this.transform.position, this.transform.rotation);
        particle2.transform.SetParent(gameObject.transform);
        particle2.transform.localPosition = _light1.transform.localPosition;

        GoalReaction();
        _goalText1.SetActive(true);
        Sequence seqGoalAnim = DOTween.Sequence();
        // From() starts the text at the light's y and moves it to its current place. The scale
        // tween is inserted at time 0 with the sequence's 0.5 s duration, so the move and the grow
        // finish together.
        seqGoalAnim.Append(_goalText1.transform.DOMoveY(_light1.transform.localPosition.y, .5f).From());
        seqGoalAnim.Insert(0, _goalText1.transform.DOScale(new Vector3(0, 0, 0), seqGoalAnim.Duration()).From());
        SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.Success);
        SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.Goal);
    }

    /// <summary>
    /// Mirrors MakeGoal1 for player 2, using light 2, blue particles and the second goal text.
    /// </summary>
    void MakeGoal2()
    {
        m_isGoal2 = true;
        m_score2++;
        _light2.GetComponentInChildren<GoalLightScript>().SetLightActive(true);
        GameObject particle1 = Instantiate(_goalParticleBlue, this.transform.position, this.transform.rotation);
        particle1.transform.SetParent(gameObject.transform);
        particle1.transform.localPosition = _light2.transform.localPosition;
        GameObject particle2 = Instantiate(_particleFlash, this.transform.position, this.transform.rotation);
        particle2.transform.SetParent(gameObject.transform);
        particle2.transform.localPosition = _light2.transform.localPosition;

        GoalReaction();
        _goalText2.SetActive(true);
        Sequence seqGoalAnim = DOTween.Sequence();
        seqGoalAnim.Append(_goalText2.transform.DOMoveY(_light2.transform.localPosition.y, .5f).From());
        seqGoalAnim.Insert(0, _goalText2.transform.DOScale(new Vector3(0, 0, 0), seqGoalAnim.Duration()).From());
        SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.Success);
        SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.Goal);
    }

    void GoalReaction()
    {
        RefresScore();
        // Fades the puck's sprite to transparent over half a second, then calls
        // GoalRactionComplete.
        _puck.GetComponent<PuckScript>().Image.GetComponentInChildren<SpriteRenderer>().DOFade(0, .5f).SetEase(Ease.Linear).OnComplete(GoalRactionComplete);
    }

    /// <summary>
    /// After one second, hides both goal texts and turns off both lights. If a popup is open, it
    /// starts a fresh copy instead, retrying each second until no popup is open.
    /// </summary>
    IEnumerator LightOff()
    {
        yield return new WaitForSeconds(1.0f);
        if (ScreenHolder.Instance._openedPopups.Count > 0)
        {
            StartCoroutine(LightOff());
        }
        else
        {
            _goalText1.SetActive(false);
            _goalText2.SetActive(false);
            _light1.GetComponentInChildren<GoalLightScript>().SetLightActive(false);
            _light2.GetComponentInChildren<GoalLightScript>().SetLightActive(false);
        }

    }

    void InitPuck()
    {
        StartCoroutine(InitPuckEnumerator());
    }

    /// <summary>
    /// While popups are open, waits half a second and restarts itself. Otherwise it re-enables the
    /// puck's collider, particle shadow and shadow immediately.
    /// </summary>
    IEnumerator InitPuckEnumerator()
    {
        if (ScreenHolder.Instance._openedPopups.Count > 0)
        {
            yield return new WaitForSeconds(.5f);
            StartCoroutine(InitPuckEnumerator());
        }
        else
        {
            _puck.GetComponentInChildren<CircleCollider2D>().enabled = true;
            _puck.GetComponentInChildren<PuckScript>().PartcleSystemShadow.SetActive(true);
            _puck.GetComponentInChildren<PuckScript>().Shadow.SetActive(true);
        }
    }

    void OnDestroy()
    {
        // Stops pending retry coroutines so they do not run against a destroyed level.
        StopAllCoroutines();
    }
}

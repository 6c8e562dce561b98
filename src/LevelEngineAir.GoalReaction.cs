using Assets.Main.src.app.model;
using UnityEngine;

public partial class LevelEngineAir
{
    /// <summary>
    /// Runs when the puck has faded out after a goal. A goal that brings either score to _maxScore
    /// ends the match; any other puts the puck back at the centre for the next point.
    /// </summary>
    void GoalRactionComplete()
    {
        StartCoroutine(LightOff());
        if (m_score1 >= _maxScore || m_score2 >= _maxScore)
        {
            m_isGameOver = true;
            SoundModel.Instance.PlaySound(Assets.Main.SoundEnum.GameOver);
            SignalGameOver.Dispatch();
            return;
        }
        // The puck waits at rest and without its collider until InitPuck finds no popup open.
        _puck.transform.position = transform.position;
        _puck.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        _puck.GetComponent<PuckScript>()._alpha = 1;
        _puck.GetComponentInChildren<CircleCollider2D>().enabled = false;
        _puck.GetComponentInChildren<PuckScript>().PartcleSystemShadow.SetActive(false);
        _puck.GetComponentInChildren<PuckScript>().Shadow.SetActive(false);
        m_isGoal1 = false;
        m_isGoal2 = false;
        InitPuck();
    }
}

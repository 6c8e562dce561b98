/*
 * Plays whole matches through the host commands given to Run (click, touch, lift, mouse, key and
 * wait) and checks paddle positions, scores, sounds and scene objects. Commands use coordinates on
 * the 720 by 1080 screen, so a world position is the screen point minus (360, 540). As the asserts
 * show, the lower half drives paddle one and the upper half paddle two. Sounds are checked through
 * the "sound:" lines that the stub AudioSource prints, read back with Output. Goals are scripted
 * by ScoreForPlayerOne and ScoreForPlayerTwo.
 */
using System.Text.RegularExpressions;
using Assets.Main.src.app.storage;
using UnityEngine;
using Xunit;

public class MatchTests : Player
{
    /// <summary>With --touch: paddle two steps aside and paddle one sends the puck up the middle.</summary>
    void ScoreForPlayerOne()
    {
        Run("touch 2 160 1000", "touch 1 360 200", "wait 0.5", "touch 1 360 500", "wait 0.2", "touch 1 360 200", "wait 0.8");
    }

    /// <summary>
    /// Mirror of ScoreForPlayerOne: paddle one steps aside and paddle two drives the puck down the
    /// middle.
    /// </summary>
    void ScoreForPlayerTwo()
    {
        Run("touch 1 160 100", "touch 2 360 1000", "wait 0.5", "touch 2 360 580", "wait 0.2", "touch 2 360 1000", "wait 0.8");
    }

    /// <summary>
    /// Regex.Escape makes the line match literally, so this counts its non-overlapping occurrences.
    /// </summary>
    static int Count(string output, string line) => Regex.Matches(output, Regex.Escape(line)).Count;

    [Fact]
    public void EachHalfsTouchDrivesItsPaddle()
    {
        Start(touch: true);
        Run("click MultiplayerButton", "wait 1.1");
        Assert.False(Level._isAIEnabled);

        Run("touch 1 260 240", "touch 2 460 840", "wait 0.05");
        Assert.Equal(new Vector3(-100, -265, 0), Position("_player1"));
        Assert.Equal(new Vector3(100, 265, 0), Position("_player2"));

        // The half a finger touches decides its paddle, not its id. After lift 1, finger 1 on the
        // upper half moves paddle two, while paddle one stays put.
        Run("lift 1", "touch 1 560 840", "wait 0.05");
        Assert.Equal(new Vector3(-100, -265, 0), Position("_player1"));
        Assert.Equal(new Vector3(200, 265, 0), Position("_player2"));

        // The top-right corner is world (360,540), yet paddle two stops at (260,400), the limits
        // of its x and y.
        Run("touch 1 720 1080", "wait 0.05");
        Assert.Equal(new Vector3(260, 400, 0), Position("_player2"));
    }

    [Fact]
    public void APauseAfterAGoalKeepsThePuckOffAndTheLightsOnUntilItCloses()
    {
        Start(touch: true);
        // Escape pauses the game after the goal. After BackButton the puck is still disabled and
        // the light still on, so the two paused seconds did not count toward the goal's sequence;
        // one more second finishes it.
        Run("click MultiplayerButton", "wait 1.1", "touch 2 160 1000", "touch 1 360 500", "wait 0.4", "key Escape", "wait 2");
        Run("click BackButton");
        Assert.False(Find("_puck").GetComponent<CircleCollider2D>().enabled);
        Assert.True(Find("_light1").GetComponent<GoalLightScript>().Light2.activeSelf);

        Run("wait 1");
        Assert.True(Find("_puck").GetComponent<CircleCollider2D>().enabled);
        Assert.NotNull(Find("Shadow"));
        Assert.False(Find("_light1").GetComponent<GoalLightScript>().Light2.activeSelf);
    }

    [Fact]
    public void PaddleFollowsTheMouseInItsHalfAndThePuckBouncesUnderItsSpeedCap()
    {
        Start();
        Run("click SingleplayerButton", "mouse 0 0", "wait 0.9");
        Assert.Equal(new Vector3(0, -300, 0), Position("_player1"));

        // Screen (720,1080) is world (360,540), but paddle one stops at (260,0), the edge of its
        // own half. Screen (0,0) stops it at (-260,-400).
        Run("mouse 720 1080", "wait 0.2");
        Assert.Equal(new Vector3(260, 0, 0), Position("_player1"));
        Run("mouse 0 0", "wait 0.05");
        Assert.Equal(new Vector3(-260, -400, 0), Position("_player1"));
        Output();

        Run("mouse 320 455");
        Run("wait 0.05");
        Assert.Contains("sound: HitPlayer", Output());
        Assert.NotNull(Find("ParticleSparks(Clone)"));
        // For 1.2 s the puck's speed is sampled every 0.02 s and must stay at or below 1100, with
        // a small float margin.
        for (int i = 0; i < 60; i++)
        {
            Run("wait 0.02");
            Assert.True(Find("_puck").GetComponent<Rigidbody2D>().velocity.magnitude <= 1100.01f);
        }
        Assert.Contains("sound: HitWall", Output());
        // Paddle two has moved from (0,300), though no input was given for it.
        Assert.NotEqual(new Vector3(0, 300, 0), Position("_player2"));
    }

    [Fact]
    public void AGoalCountsOnceLightsUpAndThePuckComesBack()
    {
        Start(touch: true);
        // The puck stays in the goal for several frames, yet Success and Goal each sound once and
        // the score reads 1.
        Run("click MultiplayerButton", "wait 1.1", "touch 2 160 1000", "touch 1 360 500", "wait 0.2", "touch 1 360 200", "wait 0.2");
        string output = Output();
        Assert.Equal("1", Find("_score1Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(1, GameModel.Instance._currentScore1);
        Assert.Equal(1, Count(output, "sound: Success"));
        Assert.Equal(1, Count(output, "sound: Goal"));
        Assert.True(Find("_light1").GetComponent<GoalLightScript>().Light2.activeSelf);
        Assert.NotNull(Find("_goalText1"));
        Assert.NotNull(Find("GoalParticleRed(Clone)"));
        Assert.NotNull(Find("ParticleFlash(Clone)"));

        // Half a second later the puck is back at the centre, fully opaque and collidable again. A
        // second after that the light is off and the goal text is gone.
        Run("wait 0.5");
        Assert.Equal(Vector3.zero, Position("_puck"));
        Assert.Equal(1, Find("_puck").GetComponent<PuckScript>().Image.GetComponent<SpriteRenderer>().color.a);
        Assert.True(Find("_puck").GetComponent<CircleCollider2D>().enabled);

        Run("wait 1");
        Assert.False(Find("_light1").GetComponent<GoalLightScript>().Light2.activeSelf);
        Assert.Null(Find("_goalText1"));

        Run("touch 1 360 500", "wait 0.5");
        Assert.Equal("2", Find("_score1Text").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void SevenGoalsEndTheMatchWithTheGameOverPopup()
    {
        Start(touch: true);
        Run("click MultiplayerButton", "wait 1.1");
        for (int i = 0; i < 3; i++)
        {
            ScoreForPlayerTwo();
        }
        for (int i = 0; i < 6; i++)
        {
            ScoreForPlayerOne();
        }
        // Player one's seventh goal ends the match 7 to 3. A touch afterwards no longer moves
        // paddle one, and the popup appears only after a further 1.5 s.
        Run("touch 2 160 1000", "touch 1 360 200", "wait 1.2", "touch 1 360 500", "wait 0.9");
        Assert.Contains("sound: GameOver", Output());
        Run("touch 1 560 200", "wait 0.1");
        Assert.Equal(0, Position("_player1").x);
        Assert.Null(Find("GameOverPopup(Clone)"));

        Run("wait 1.5");
        // Final scores are padded to two digits.
        Assert.Equal("07", Find("Score1Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("03", Find("Score2Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.NotNull(Find("VictoryImage"));
        Assert.Null(Find("DefeatImage"));
        Assert.Contains("ads: createBanner", Output());

        // AgainButton starts a new match of the same kind: the popup closes, the computer stays
        // off and the score resets to 0.
        Run("click AgainButton");
        Assert.Null(Find("GameOverPopup(Clone)"));
        Assert.False(Level._isAIEnabled);
        Assert.Equal("0", Find("_score1Text").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void SinglePlayShowsVictoryOnlyForAWinAndBackGoesHome()
    {
        Start();
        Run("click SingleplayerButton");
        GameModel.Instance._currentScore1 = 7;
        GameModel.Instance._currentScore2 = 3;
        ScreenHolder.Instance.ShowGameOverPopup();
        Assert.NotNull(Find("VictoryImage"));
        Assert.Null(Find("DefeatImage"));

        Run("click BackButton");
        Assert.NotNull(Find("SingleplayerButton"));
        // A 7 to 7 draw shows the defeat image, so victory needs player one strictly ahead.
        GameModel.Instance._currentScore1 = 7;
        GameModel.Instance._currentScore2 = 7;
        ScreenHolder.Instance.ShowGameOverPopup();
        Assert.Null(Find("VictoryImage"));
        Assert.NotNull(Find("DefeatImage"));
    }

    [Fact]
    public void GoalEffectsSpinAndRemoveThemselves()
    {
        Start(touch: true);
        Run("click MultiplayerButton", "wait 1.1", "touch 2 160 1000", "touch 1 360 500", "wait 0.4");
        Transform light = Find("_light1").GetComponent<GoalLightScript>().Light2.transform;
        float angle = light.rotation.eulerAngles.z;
        Run("wait 0.1");
        // The light turns 100 degrees in 0.1 s, which is 1000 degrees a second. Within another
        // second all the goal particles have removed themselves.
        Assert.Equal(angle + 100, light.rotation.eulerAngles.z, 1);
        Assert.NotNull(Find("GoalParticleRed(Clone)"));

        Run("wait 1");
        Assert.Null(Find("GoalParticleRed(Clone)"));
        Assert.Null(Find("ParticleFlash(Clone)"));
        Assert.Null(Find("ParticleSparks(Clone)"));
    }
}

/*
 * Opens popups directly through ScreenHolder and checks what their buttons do. It covers the
 * tutorial's scale-in animation and its play action, which popups a button closes, and how the
 * social login popup behaves with and without network reachability.
 */
using Assets.Main.src.app.storage;
using UnityEngine;
using Xunit;

public class PopupTests : Player
{
    [Fact]
    public void TutorialScalesInAndPlayLoadsTheLevelHeldInTheModel()
    {
        Start();
        // Singleplayer counts one game, and Escape puts the in-game options under the tutorial.
        Run("click SingleplayerButton", "key Escape");
        ScreenHolder.Instance.ShowTutorialPopup();
        Run("wait 0.1");
        // After 0.1 seconds the first child is still mid-scale, and by 0.6 seconds it must be
        // exactly full size.
        float scale = Find("TutorialPopup(Clone)").transform.GetChild(0).localScale.x;
        Assert.InRange(scale, 0.01f, 0.99f);
        Run("wait 0.5");
        Assert.Equal(Vector3.one, Find("TutorialPopup(Clone)").transform.GetChild(0).localScale);

        Run("click PlayButton");
        Assert.Empty(ScreenHolder.Instance._openedPopups);
        // Play clears the stack and counts a second game on top of the singleplayer start.
        Assert.Equal(2, GameModel.Instance._gamesPlayed);
        Assert.NotNull(Find("LevelDefault(Clone)"));
    }

    [Fact]
    public void TutorialScoreClosesEveryPopupAndInternetOnlyTheTopOne()
    {
        Start();
        Run("click OptionsButton");
        ScreenHolder.Instance.ShowTutorialScorePopup();
        // The tutorial score button closes the whole stack, including the options beneath it.
        Run("click Button");
        Assert.Empty(ScreenHolder.Instance._openedPopups);

        Run("click OptionsButton");
        ScreenHolder.Instance.ShowInternetConnectPopup();
        Run("click Button");
        Assert.Null(Find("InternetConnectPopup(Clone)"));
        Assert.NotNull(Find("OptionsPopup(Clone)"));
    }

    [Fact]
    public void FacebookSendsToTheInternetPopupOfflineAndTriesALoginOnline()
    {
        Start();
        ScreenHolder.Instance.ShowFacebookConnectPopup();
        // With reachability left unset, the button replaces the popup with the internet popup.
        Run("click Button");
        Assert.Null(Find("FacebookConnectPopup(Clone)"));
        Assert.NotNull(Find("InternetConnectPopup(Clone)"));

        Run("click Button");
        // With a LAN connection, the button attempts a login instead, which is logged as refused
        // and leaves no popups open.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        ScreenHolder.Instance.ShowFacebookConnectPopup();
        Output();
        Run("click Button");
        Assert.Contains("facebook: login public_profile refused", Output());
        Assert.Empty(ScreenHolder.Instance._openedPopups);
    }
}

/*
 * Builds a fresh level in each test, steps it with one-second frames, and checks the UI, the
 * GameManager flags, PlayerPrefs and the recorded scene. Every Build marks the previous scene's
 * components destroyed, so each singleton's if (!Instance) check passes again and Instance points
 * into the new scene. Static flags such as ChangeScene.isDiff and GameManager.isFail are not reset
 * by Engine.Load. Expected values follow from the bar heights of 30 and the target at x 40 set in
 * Build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so that no two tests share the engine's static state at once.
public class LevelTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so deleting the prefs file here gives every test
    /// the defaults of GetInt and GetString.
    /// </summary>
    public LevelTests()
    {
        PlayerPrefs.DeleteAll();
    }

    [Theory]
    [InlineData(false, "比赛开始!")]
    [InlineData(true, "在时限内完成挑战!")]
    public void LevelStartShowsTheModesHintAndStartsTheGame(bool challenge, string hint)
    {
        var ui = LevelScene.Build(challenge);
        Assert.Equal(hint, ui.HintTxt.text);
        Assert.True(ui.HintTxt.gameObject.activeSelf);
        Assert.Equal(UIAnimation.Instance.moveOutDistance, ui.title.transform.localPosition.x);
        // With the bar height of 30 from Build, the progress bar is expected at y -30, and the
        // challenge timer bar at -30 - 100 = -130.
        Assert.Equal(-ui.sliderRectTransform.rect.height, ui.sliderRectTransform.localPosition.y);
        Assert.Equal(challenge ? -ui.timerSlider.rect.height - 100 : 0, ui.timerSlider.localPosition.y);
        Assert.True(ui.fadeout.fadeOut);
        Assert.False(ui.startButton.activeSelf);
        Assert.True(GameManager.Instance.IsStart);
    }

    [Fact]
    public void ChallengeCountdownRunsOutAndLosesTheLevel()
    {
        var ui = LevelScene.Build(true);
        var timer = ui.TimerSlider.GetComponent<Slider>();
        // 32 is the maximum that GameManager.OnClickStartGame sets in challenge mode; after the 33
        // frames below, the value is expected to stay at that maximum.
        Assert.Equal(32, timer.maxValue);
        Assert.Equal(0, timer.value);
        Frames(10);
        Assert.Equal(10, timer.value);
        Frames(23);
        Assert.Equal(32, timer.value);
        Assert.True(ui.isFailTimer);
        // GameManager.Update, which sets gameEnded, has not run since isFailTimer was set, so the
        // game ends only in the next frame.
        Assert.False(GameManager.Instance.gameEnded);
        Frames(1);
        Assert.True(GameManager.Instance.gameEnded && GameManager.isFail);
        var progress = ui.progressSlider.value;
        ui.frisbe.transform.position.x = 20;
        Frames(1);
        Assert.Equal(progress, ui.progressSlider.value);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NormalModeOrAStoppedCountdownLosesNothing(bool challenge)
    {
        var ui = LevelScene.Build(challenge);
        // In both modes, once StopIE has been called, 40 frames must pass without isFailTimer
        // being set or the game being lost.
        ui.StopIE();
        Frames(40);
        Assert.False(ui.isFailTimer || GameManager.Instance.gameEnded);
    }

    [Fact]
    public void ProgressBarShowsTheDistanceCoveredUntilTheFrisbeeHits()
    {
        var ui = LevelScene.Build(false);
        // At x 30 with the target at x 40, the frisbee has covered 30/40 of the way, so the bar is
        // expected at 75.
        ui.frisbe.transform.position.x = 30;
        Frames(1);
        Assert.Equal(75, ui.progressSlider.value);
        // After the hit, the bar is expected to stay at 75 even though the frisbee moves on to 35.
        ui.frisbe.gameObject.SendMessage("OnCollisionEnter");
        ui.frisbe.transform.position.x = 35;
        Frames(1);
        Assert.Equal(75, ui.progressSlider.value);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CompleteMovesTheBarsUpAndLoseFadesTheOverlayIn(bool challenge)
    {
        var ui = LevelScene.Build(challenge);
        var overlay = ui.fadeout.GetComponent<CanvasGroup>();
        // fadeOut is on from the start, so one frame at speed 1 and deltaTime 1 takes alpha from 1
        // to 0.
        Frames(1);
        Assert.Equal(0, overlay.alpha);
        ui.GameComplete();
        // Expected values: 30 + 100 = 130 for the progress bar, and the same for the timer bar, in
        // challenge mode only.
        Assert.Equal(200, ui.levelNum.localPosition.y);
        Assert.Equal(ui.sliderRectTransform.rect.height + 100, ui.sliderRectTransform.localPosition.y);
        Assert.Equal(challenge ? ui.timerSlider.rect.height + 100 : 0, ui.timerSlider.localPosition.y);
        ui.Lose();
        // With fadeIn on, alpha reaches 1 even if fadeOut is still set, because FadeOut.Update
        // subtracts first (clamped at 0) and then adds 1.
        Frames(1);
        Assert.Equal(1, overlay.alpha);
    }

    [Fact]
    public void PanelsAreShownAndHidden()
    {
        var ui = LevelScene.Build(false);
        ui.ShowHome(true);
        ui.ShowVideo(true);
        ui.ChallengeGame();
        ui.ShowHint(false);
        Assert.True(ui.home.activeSelf && ui.videoLevel.activeSelf && ui.ChallengeLevel.activeSelf);
        Assert.False(ui.HintTxt.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false, "LevelProgress")]
    [InlineData(true, "DiffLevelProgress")]
    public void RetryClearsTheFailFlagsAndLoadsTheModesLevel(bool challenge, string progress)
    {
        var ui = LevelScene.Build(challenge);
        PlayerPrefs.SetInt(progress, 7);
        GameManager.isFail = GameManager.isFailAd = true;
        ui.Retry();
        Assert.False(GameManager.isFail || GameManager.isFailAd);
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory]
    [InlineData(false, "LevelProgress", 7, 8)]
    [InlineData(true, "DiffLevelProgress", 50, 1)]
    public void OnlyAWatchedVideoSkipsALevel(bool challenge, string progress, int saved, int next)
    {
        var ui = LevelScene.Build(challenge);
        PlayerPrefs.SetInt(progress, saved);
        ui.OnClickVideoLevel();
        // Declining the video leaves the saved level as it is; watching it saves and loads the
        // next level and turns the music on.
        ui.IsJumpLevel(false);
        Assert.Equal(saved, PlayerPrefs.GetInt(progress));
        ui.IsJumpLevel(true);
        Assert.Equal(next, PlayerPrefs.GetInt(progress));
        Assert.Equal(next, SceneManager.GetActiveScene().buildIndex);
        Assert.True(SoundManager.Instance.bgMusic.isPlaying);
    }

    [Fact]
    public void HomeLoadsTheStartScreen()
    {
        LevelScene.Build(false).OnClickHome();
        Assert.Equal("StartScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NextLevelOffersTheChallengeAfterLevelFourElseLoadsTheSavedLevel()
    {
        var ui = LevelScene.Build(false);
        PlayerPrefs.SetInt("LevelProgress", 4);
        // Scene is a struct, so Equals compares its fields; an equal scene after LoadNextLevel
        // means no load was recorded.
        var scene = SceneManager.GetActiveScene();
        ui.LoadNextLevel();
        Assert.True(ui.ChallengeLevel.activeSelf);
        Assert.False(ui.NewIamge.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("Challenge"));
        Assert.Equal(scene, SceneManager.GetActiveScene());
        PlayerPrefs.SetInt("LevelProgress", 51);
        ui.LoadNextLevel();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelProgress"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ChallengeModeStartsAtTheSavedLevelOrTheFirst()
    {
        var ui = LevelScene.Build(false);
        ui.ChallengeGame();
        // With the prefs wiped, challenge mode is expected to start at level 1, and Retry to stay
        // there.
        ui.DiffLoadLevel();
        Assert.True(ChangeScene.isDiff);
        Assert.False(ui.ChallengeLevel.activeSelf);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        ui.Retry();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        PlayerPrefs.SetInt("DiffLevelProgress", 9);
        ui.DiffLoadLevel();
        Assert.Equal(9, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ContinueLoadsTheModesSavedLevel()
    {
        var ui = LevelScene.Build(true);
        ui.ChallengeGame();
        PlayerPrefs.SetInt("DiffLevelProgress", 12);
        ui.LoadLevel();
        Assert.False(ui.ChallengeLevel.activeSelf);
        Assert.Equal(12, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void UpdateNameSetsAndSavesTheTeamName()
    {
        var ui = LevelScene.Build(false);
        ui.textInput.text = "Red Hawks";
        ui.UpdateName();
        Assert.Equal("Red Hawks", ui.playerTeamName.text);
        Assert.Equal("Red Hawks", PlayerPrefs.GetString("TeamName"));
    }

    /// <summary>
    /// Each frame lasts one second, so deltaTime is 1 and realtimeSinceStartup, which
    /// WaitForSecondsRealtime counts against, grows by 1.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(1);
        }
    }
}

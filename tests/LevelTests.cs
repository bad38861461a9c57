using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that no two tests share the engine's static state at once.
public class LevelTests
{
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
        Assert.Equal(32, timer.maxValue);
        Assert.Equal(0, timer.value);
        Frames(10);
        Assert.Equal(10, timer.value);
        Frames(23);
        Assert.Equal(32, timer.value);
        Assert.True(ui.isFailTimer);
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
        ui.StopIE();
        Frames(40);
        Assert.False(ui.isFailTimer || GameManager.Instance.gameEnded);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(1);
        }
    }
}

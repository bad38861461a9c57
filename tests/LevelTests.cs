using UnityEngine;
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
}

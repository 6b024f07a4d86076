using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>The rules the jobs rest on, on objects made here in an empty scene.</summary>
public class RuleTests : EngineTest
{
    static int[] Table() => Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetInt("HighScore" + i)).ToArray();

    [Fact]
    public void SaveHighScoreInsertsIntoTheTopFourOnceUntilToggled()
    {
        for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("HighScore" + i, 50 - 10 * i);
        var save = new GameObject("Save").AddComponent<SaveProgress>();
        var score = new GameObject("Score").AddComponent<Text>();
        score.text = "35";
        save.SaveHighScore(score);
        Assert.Equal(new[] { 50, 40, 35, 30 }, Table());
        score.text = "60";
        save.SaveHighScore(score);
        Assert.Equal(new[] { 50, 40, 35, 30 }, Table());
        save.ToggleAlreadySaved();
        score.text = "40";
        save.SaveHighScore(score);
        Assert.Equal(new[] { 50, 40, 40, 35 }, Table());
        save.ToggleAlreadySaved();
        score.text = "34";
        save.SaveHighScore(score);
        Assert.Equal(new[] { 50, 40, 40, 35 }, Table());
    }
}

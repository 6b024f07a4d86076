/*
 * Builds components by hand and checks them through prefs and tag counts: SaveProgress's four-slot
 * high-score table, the three placers' weighted and chance-based spawning, and how
 * LoadQualitySettings maps saved digits to a quality level name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>The rules the jobs rest on, on objects made here in an empty scene.</summary>
public class RuleTests : EngineTest
{
    /// <summary>
    /// Reads HighScore0 to HighScore3, best first.
    /// </summary>
    static int[] Table() => Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetInt("HighScore" + i)).ToArray();

    static Transform[] Spots(int count) => Enumerable.Range(0, count).Select(i => new GameObject("Spot").transform).ToArray();

    static GameObject Prefab(string tag)
    {
        var holder = new GameObject("Prefabs");
        // An inactive holder keeps each prefab out of FindGameObjectsWithTag, so tag counts see
        // only the placed copies.
        holder.SetActive(false);
        var prefab = new GameObject(tag) { tag = tag };
        prefab.transform.parent = holder.transform;
        return prefab;
    }

    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    [Fact]
    public void SaveHighScoreInsertsIntoTheTopFourOnceUntilToggled()
    {
        for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("HighScore" + i, 50 - 10 * i);
        var save = new GameObject("Save").AddComponent<SaveProgress>();
        var score = new GameObject("Score").AddComponent<Text>();
        score.text = "35";
        save.SaveHighScore(score);
        // The table starts at 50, 40, 30, 20. 35 goes in third and pushes 20 off.
        Assert.Equal(new[] { 50, 40, 35, 30 }, Table());
        score.text = "60";
        save.SaveHighScore(score);
        // 60 would top the table but is ignored, because a score is saved only once.
        Assert.Equal(new[] { 50, 40, 35, 30 }, Table());
        save.ToggleAlreadySaved();
        score.text = "40";
        save.SaveHighScore(score);
        // After ToggleAlreadySaved a score saves again, and 40 ties and goes below the existing
        // 40.
        Assert.Equal(new[] { 50, 40, 40, 35 }, Table());
        save.ToggleAlreadySaved();
        score.text = "34";
        save.SaveHighScore(score);
        // 34 is under the lowest entry, 35, so the table stays whatever the toggle state.
        Assert.Equal(new[] { 50, 40, 40, 35 }, Table());
    }

    [Fact]
    public void PlacersPickByWeightAndRollTheirSpawnChances()
    {
        var placers = new GameObject("Placers");
        GameObject a = Prefab("A"), b = Prefab("B"), c = Prefab("C");
        var weighted = placers.AddComponent<RandomObjectPlacer>();
        weighted.ObjectPrefabs = new[] { a, b, c };
        weighted.ChanceForObject = new[] { 1, 0, 3 };
        // Weights 1, 0 and 3 over 400 spots give A an expected 100 (the test allows 70 to 130), C
        // the rest and B none.
        weighted.EmptyTransforms = Spots(400);
        var never = placers.AddComponent<RandomObjectPlacer>();
        never.ObjectPrefabs = new[] { b };
        never.ChanceForObject = new[] { 1 };
        // A spawn chance of 0 places nothing.
        never.ChanceForSpawn = 0;
        never.EmptyTransforms = Spots(50);
        var coins = placers.AddComponent<CoinPlacer>();
        coins.CoinlePrefab = Prefab("Untagged");
        // A chance of 99 on 400 spots expects about 396 coins. The copies are found under the Coin
        // tag even though the prefab is Untagged.
        coins.ChanceForSpawn = 99;
        coins.EmptyTransforms = Spots(400);
        var upright = placers.AddComponent<ObjectPlacer>();
        upright.ObjectPrefab = Prefab("D");
        upright.EmptyTransforms = Spots(3);
        Frames(1);
        Assert.Equal(0, Count("B"));
        Assert.InRange(Count("A"), 70, 130);
        Assert.Equal(400, Count("A") + Count("C"));
        Assert.InRange(Count("Coin"), 380, 399);
        // ObjectPlacer sets its objects upright, at yaw 0.
        Assert.All(GameObject.FindGameObjectsWithTag("D"), d => Assert.Equal(0f, d.transform.eulerAngles.y));
        Object.Destroy(placers);
        Frames(1);
        // Destroying the placers removes everything they placed by the next frame.
        Assert.Equal(0, Count("A") + Count("C") + Count("Coin") + Count("D"));
    }

    [Theory]
    [InlineData(null, null, "LSLG")]
    [InlineData(3, 1, "HSLG")]
    [InlineData(1, 3, "LSHG")]
    [InlineData(4, 1, "LSLG")]
    public void QualityLevelIsPickedFromTheShadowAndGraphicsDigits(int? shadows, int? graphics, string level)
    {
        if (shadows != null) PlayerPrefs.SetInt("ShadowsQuality", shadows.Value);
        if (graphics != null) PlayerPrefs.SetInt("GraphicsQuality", graphics.Value);
        // With no prefs the level is LSLG. Digits 1 and 3 map to L and H, shadows first, and a
        // shadows value of 4 also gives L.
        new GameObject("Quality", typeof(LoadQualitySettings));
        Frames(1);
        Assert.Equal(level, QualitySettings.names[QualitySettings.GetQualityLevel()]);
    }
}

/*
 * Drives the Gameplay scene through button clicks, head poses, collisions and frames, and checks
 * the run that the player controller, menus and terrain produce. Each test starts with the scene
 * loaded and one frame run. Most tests click Play first, since the run stays frozen until then.
 * Look takes head angles in degrees as pitch, yaw and roll: values just under 360 look up and
 * small positive ones look down.
 */
using System;
using System.Linq;
using Gamestrap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class GameplayTests : EngineTest
{
    public GameplayTests() => Load(ESceneNames.Gameplay);

    static Rigidbody Body => Get<Rigidbody>("Player");
    static Transform Player => GameObject.Find("Player").transform;
    static GameObject[] Tiles => GameObject.FindGameObjectsWithTag("Terrain");

    static void Play()
    {
        Assert.True(Click("Play Button"));
        Frames(1);
    }

    static void AssertRunning(bool running)
    {
        // Frozen means FreezePosition on the body, the Head's BottomMenuManager disabled and the
        // Score Text closed. Running means no constraints, the manager enabled and the text open.
        Assert.Equal(running ? RigidbodyConstraints.None : RigidbodyConstraints.FreezePosition, Body.constraints);
        Assert.Equal(running, Get<BottomMenuManager>("Head").enabled);
        Assert.Equal(running, IsOpen("Score Text"));
    }

    [Fact]
    public void PlayButtonStartsTheFrozenRun()
    {
        Assert.True(IsOpen("Start Menu"));
        AssertRunning(false);
        // The reticle is shown while the run is not moving; the obstacle test expects it gone
        // during a live run.
        Assert.NotNull(GameObject.Find("Reticle"));
        Play();
        AssertRunning(true);
        Assert.False(IsOpen("Start Menu"));
    }

    [Fact]
    public void YawFollowsTheHeadLessItsRollAndTheRigAndFootstepsFollow()
    {
        Play();
        // A head yaw of 30 with a roll of 10 should turn the player to 20 degrees of yaw, so the
        // roll is taken off the yaw.
        Look(0f, 30f, 10f);
        Frames(20);
        var velocity = Body.velocity;
        Frames(1);
        // The velocity change over a single frame is the push the controller adds, so its
        // direction shows where the force points.
        var push = Body.velocity - velocity;
        Assert.Equal(20f, Player.eulerAngles.y, 2);
        // A push along a forward turned 20 degrees has x/z = tan 20°, about 0.364.
        Assert.Equal(MathF.Tan(20f * MathF.PI / 180f), push.x / push.z, 3);
        // The camera rig sits 1.6 above the player. Both positions are compared as strings rounded
        // to two decimals, so float noise does not fail the match.
        Assert.Equal((Player.position + new Vector3(0f, 1.6f, 0f)).ToString(), GameObject.Find("Camera Rig").transform.position.ToString());
        var steps = Get<CardboardAudioSource>("Player");
        // Footstep pitch is speed over 5: at 2.5 units per second it would be 0.5.
        Assert.Equal(Body.velocity.magnitude / 5f, steps.pitch, 3);
        Assert.False(steps.mute);
        // A single frame off the ground mutes the footsteps.
        Frames(1, grounded: false);
        Assert.True(steps.mute);
    }

    [Fact]
    public void SpeedRampAddsItsInverseUntilMaxSpeed()
    {
        // There is no Play here, because the speed ramp runs even while the run is frozen.
        var controller = Get<PlayerController>("Player");
        float speed = controller.speed;
        Frames(1);
        // One frame adds 1/speed/factor: from a speed of 5 with a factor of 10 that is 0.02,
        // giving 5.02.
        Assert.Equal(speed + 1f / speed / controller.factor, controller.speed, 4);
        Frames(100);
        // After 100 frames the ramp has reached maxSpeed. The last step can overshoot it, so the
        // test allows up to 1/maxSpeed above.
        Assert.InRange(controller.speed, controller.maxSpeed, controller.maxSpeed + 1f / controller.maxSpeed);
    }

    [Fact]
    public void LookingUpJumpsOnceWhileGroundedAndLookingDownCrouches()
    {
        Play();
        // Pitch 330 is 30 degrees up.
        Look(330f, 0f, 0f);
        // After five frames in the air the upward speed still reads 4, and the played list holds a
        // single Jump, so no jump repeats while the player is not grounded.
        Frames(5, grounded: false);
        Assert.Equal(4f, Body.velocity.y, 3);
        Assert.Equal(new[] { "Jump" }, Get<AudioSource>("Player").played.Select(clip => clip.name));
        // Pitch 30 looks down. 100 frames let the crouch shrink the player's height to 0.6, and
        // looking level again brings it back to 1.
        Look(30f, 0f, 0f);
        Frames(100);
        Assert.Equal(0.6f, Player.localScale.y, 2);
        Look(0f, 0f, 0f);
        Frames(100);
        Assert.Equal(1f, Player.localScale.y, 2);
    }

    [Theory]
    [InlineData(14f, false, false, false)]
    [InlineData(20f, false, true, false)]
    [InlineData(41f, false, false, false)]
    [InlineData(49f, false, false, false)]
    [InlineData(60f, false, false, true)]
    [InlineData(299f, false, false, false)]
    [InlineData(320f, true, false, false)]
    [InlineData(346f, false, false, false)]
    public void HeadPitchWindowsOfJumpCrouchAndBottomMenu(float pitch, bool jumps, bool crouches, bool opensBottomMenu)
    {
        Play();
        // The data mark out these windows: a crouch at 20 but not at 14 or 41; the bottom menu at
        // 60 but not at 49; a jump at 320 (40 up) but not at 299 or 346 (61 and 14 up).
        Look(pitch, 0f, 0f);
        Frames(1);
        Assert.Equal(jumps, Body.velocity.y > 0f);
        Assert.Equal(crouches, Player.localScale.y < 1f);
        Assert.Equal(opensBottomMenu, Get<Menu>("Bottom Menu").IsOpen);
    }

    [Fact]
    public void TouchingTheFrontRowReplacesTheRearRowAndMovesTheGridOn()
    {
        var before = Tiles;
        // The start grid has three columns at x -19, 0 and 19 and three rows at z -50, 0 and 50.
        // The right column is turned 180 degrees about z.
        Assert.Equal(new[] { -19f, 0f, 19f }, before.Select(t => t.transform.position.x).Distinct().OrderBy(x => x));
        Assert.Equal(new[] { -50f, 0f, 50f }, before.Select(t => t.transform.position.z).Distinct().OrderBy(z => z));
        Assert.All(before.Where(t => t.transform.position.x > 0f), t => Assert.Equal(180f, t.transform.eulerAngles.z, 2));
        // This is the front middle tile; colliding with it should advance the grid by one row of
        // 50.
        var ahead = before.Single(t => t.transform.position.z == 50f && t.transform.position.x == 0f);
        // SendMessage calls the player's OnCollisionEnter directly with a collision against that
        // tile.
        GameObject.Find("Player").SendMessage("OnCollisionEnter", new Collision(ahead));
        Frames(1);
        var after = Tiles;
        // There are still nine tiles: three were removed and three added.
        Assert.Equal(9, after.Length);
        Assert.Equal(new[] { 0f, 50f, 100f }, after.Select(t => t.transform.position.z).Distinct().OrderBy(z => z));
        // The rows at z 0 and 50 are the same objects in the same find order. Only the rear row at
        // -50 was replaced, by a new front row at 100.
        Assert.Equal(before.Where(t => t.transform.position.z > -50f), after.Where(t => t.transform.position.z < 100f));
        // The touched tile is the centre now: touching it again does not advance.
        GameObject.Find("Player").SendMessage("OnCollisionEnter", new Collision(ahead));
        Frames(1);
        Assert.Equal(after, Tiles);
    }

    [Fact]
    public void EachTilePlacesItsObjectsOnItsSpots()
    {
        // Obstacles are compared by their root, since the tagged object may be a child of the
        // placed one.
        var obstacles = GameObject.FindGameObjectsWithTag("Obstacle").Select(o => o.transform.root).ToArray();
        foreach (var tile in Tiles.Where(t => t.name != "Start Tile"))
        {
            // Each tile's obstacle spot is (-2, 0, -20) in the tile's frame. For a tile at (19, 0,
            // 50) turned 180 about z, that offset becomes (2, 0, -20), so the spot is (21, 0, 30).
            var spot = tile.transform.position + tile.transform.rotation * new Vector3(-2f, 0f, -20f);
            var placed = obstacles.Single(o => (o.position - spot).magnitude < 0.01f);
            // Exactly one obstacle sits on each spot, and each is turned away from zero yaw.
            Assert.NotEqual(0f, placed.eulerAngles.y);
        }
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Coin"));
        Assert.All(GameObject.FindGameObjectsWithTag("Coin"), coin => Assert.NotNull(coin.GetComponent<Spin>()));
    }

    [Fact]
    public void APointScoresOnceAndIsRemoved()
    {
        Play();
        int points = GameObject.FindGameObjectsWithTag("Point").Length;
        // Two touches a frame apart give a score of 2 and remove two points, so each point scores
        // once.
        for (int i = 0; i < 2; i++)
        {
            Touch("Point");
            Frames(1);
        }
        Assert.Equal("2", Get<Text>("Score Text").text);
        Assert.Equal(points - 2, GameObject.FindGameObjectsWithTag("Point").Length);
    }

    [Fact]
    public void ACoinAddsCashWithItsSoundAndCoinsSpin()
    {
        Play();
        var coin = GameObject.FindGameObjectsWithTag("Coin").First();
        float pitch = coin.transform.eulerAngles.x;
        Frames(1);
        // Coins turn 10 degrees per second about x: at a frame time of 0.02 s, the pitch grows by
        // 0.2.
        Assert.Equal(pitch + 10f * Engine.frameTime, coin.transform.eulerAngles.x, 3);
        int coins = GameObject.FindGameObjectsWithTag("Coin").Length;
        Touch("Coin");
        Frames(1);
        // Cash is kept in prefs and starts here from 0, so one coin leaves 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("Coin", Get<AudioSource>("Player").played.Last().name);
        Assert.Equal(coins - 1, GameObject.FindGameObjectsWithTag("Coin").Length);
        Assert.Equal("1", Get<Text>("Cash Text").text);
    }

    [Fact]
    public void AnObstacleEndsTheRunAndSlowMoHoldsTheTimeScale()
    {
        Play();
        // One point is scored, then a look down and back up pauses and resumes the run. This
        // leaves the run live and the reticle hidden before the crash.
        Touch("Point");
        Look(60f, 0f, 0f);
        Frames(1);
        Look(0f, 0f, 0f);
        Frames(1);
        Assert.Null(GameObject.Find("Reticle"));
        // The obstacle nearest the player is the one the collision is expected to remove.
        var obstacle = GameObject.FindGameObjectsWithTag("Obstacle").OrderBy(o => (o.transform.position - Player.position).magnitude).First().transform.root;
        Touch("Obstacle");
        Frames(1);
        // The run's score of 1 goes into the top high-score slot.
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore0"));
        Assert.True(IsOpen("End Menu"));
        Assert.DoesNotContain(obstacle, GameObject.FindGameObjectsWithTag("Obstacle").Select(o => o.transform.root));
        AssertRunning(false);
        Assert.NotNull(GameObject.Find("Reticle"));
        Assert.Equal("1", Get<Text>("End Score Text").text);
        Assert.True(Click("Slow Motion Button"));
        Frames(1);
        // Slow motion has to hold: setting timeScale back to 1 is undone within a frame, leaving
        // 0.5.
        Time.timeScale = 1f;
        Frames(1);
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void SaveMeCostsThreeThenNineWhenCashCoversItAndTheNextDeathSavesAgain()
    {
        PlayerPrefs.SetInt("Cash", 2);
        Play();
        Touch("Obstacle");
        Frames(1);
        // With 2 cash, the price of 3 is not covered, so the Save Me click is refused.
        Assert.Equal("3", Get<Text>("Price Text").text);
        Assert.False(Click("Save Me Button"));
        PlayerPrefs.SetInt("Cash", 3);
        // A frame after cash reaches 3, the button takes clicks. Saving spends all 3 cash and the
        // price triples to 9.
        Frames(1);
        Assert.True(Click("Save Me Button"));
        Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("9", Get<Text>("Price Text").text);
        Assert.False(IsOpen("End Menu"));
        AssertRunning(true);
        Touch("Point");
        Touch("Obstacle");
        Frames(1);
        // The second death scores 1 and HighScore0 becomes 1, so the high score is saved again
        // after a Save Me.
        Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("HighScore0"), PlayerPrefs.GetInt("HighScore1") });
        // With 0 cash against a price of 9, the button stays off until a frame sees 9 cash.
        Assert.False(Get<Button>("Save Me Button").interactable);
        PlayerPrefs.SetInt("Cash", 9);
        Frames(1);
        Assert.True(Get<Button>("Save Me Button").interactable);
    }

    [Fact]
    public void LookingDownPausesAndLookingUpResumes()
    {
        Play();
        Look(60f, 0f, 0f);
        Frames(1);
        AssertPaused(true);
        Look(0f, 0f, 0f);
        Frames(1);
        AssertPaused(false);
    }

    /// <summary>
    /// Paused means the bottom menu open, the score closed, the Pause image shown, position frozen
    /// and the reticle back. Resumed is the reverse of each.
    /// </summary>
    static void AssertPaused(bool paused)
    {
        Assert.Equal(paused, Get<Menu>("Bottom Menu").IsOpen);
        Assert.Equal(!paused, Get<MenuComponent>("Score Text").IsOpen);
        Assert.True(Get<Animator>("Pause Image").GetCurrentAnimatorStateInfo(0).IsName(paused ? "Pause" : "Play"));
        Assert.Equal(paused ? RigidbodyConstraints.FreezePosition : RigidbodyConstraints.None, Body.constraints);
        Assert.Equal(paused, GameObject.Find("Reticle") != null);
    }
}

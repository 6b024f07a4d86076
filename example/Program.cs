/*
 * Plays one scripted session through the MainMenu and Gameplay scenes that Scenes builds. Click,
 * Slide, Look, Touch and Frames stand in for input and the engine loop, and Say prints the figures
 * after each step. Nothing is asserted: each label names the step, and the printed values show
 * what the game's components did. Register has to run before the first LoadScene, or no handler
 * builds the scene. Values that outlast a scene change travel only through PlayerPrefs and static
 * settings, because each load builds its objects anew.
 */
using System;
using System.Linq;
using Gamestrap;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Scenes;

// The start: plays the host's part for one scripted session (scenes, head, contacts, clicks) and
// prints, after each step, what the game's code changed.
Scenes.Register();
// A fixed seed makes the random rolls, and with them the track and its pickups, repeat from run to
// run.
UnityEngine.Random.InitState(2026);
SceneManager.LoadScene(ESceneNames.MainMenu.ToString());
// A frame runs Start and then Update, in which each animator maps IsOpen to a state; until then
// the state is empty and State reads "-". The second frame also catches IsOpen changes made after
// an animator had already updated.
Frames(2);
Say("main menu", $"{Text("High Score Text")}, cash {Text("Cash Text")}, quality {Quality()}, open: {OpenMenus()}");
// Click returns false rather than throwing when the button or any CanvasGroup above it refuses
// input; the result is only printed at the Save Me steps.
Click("Settings Button");
Frames(2);
Say("settings", $"open: {OpenMenus()}");
Slide("Volume Slider", -20f);
Say("volume -20", $"mixers {Mixers()}, saved {PlayerPrefs.GetFloat("MasterVolume")}");
Click("Mute Button");
Say("mute", $"icon {Get<Image>("Mute Button").sprite.name}, mixers {Mixers()}, IsMuted {PlayerPrefs.GetInt("IsMuted")}");
Slide("Volume Slider", -10f);
Say("volume -10 while muted", $"mixers {Mixers()}, saved {PlayerPrefs.GetFloat("MasterVolume")}");
Click("Mute Button");
Say("unmute", $"icon {Get<Image>("Mute Button").sprite.name}, mixers {Mixers()}, IsMuted {PlayerPrefs.GetInt("IsMuted")}");
Slide("Graphics Slider", 3f);
Slide("Shadows Slider", 2f);
Say("graphics 3, shadows 2", $"saved GraphicsQuality {PlayerPrefs.GetInt("GraphicsQuality")}, ShadowsQuality {PlayerPrefs.GetInt("ShadowsQuality")}, quality still {Quality()}");
Click("Settings Back Button");
Frames(2);
Click("Play Button");
Frames(1);
Say("gameplay loaded", $"scene {SceneManager.GetActiveScene().name}, {Gameplay()}");

var player = GameObject.Find("Player");
// The name now refers to the Gameplay scene's Play Button, whose listeners unfreeze the player,
// enable the bottom menu and score text, and close the start menu.
Click("Play Button");
Frames(1);
Say("play", Gameplay());
Look(0f, 20f, 0f);
// With Engine.frameTime 0.02 and timeScale 1, 50 frames are one second of simulated time.
Frames(50);
Say("run 50 frames, head yaw 20", Running());
Look(0f, 20f, 10f);
Frames(50);
Say("run 50 frames, head yaw 20 rolled 10", Running());

Look(330f, 0f, 0f);
// With grounded false, Frames sends no OnCollisionStay, so the player touches no terrain for these
// 10 frames.
Frames(10, grounded: false);
Say("look up: jump, 10 frames with no terrain contact", $"{Running()}, sounds {Sounds()}");
Look(0f, 0f, 0f);
Frames(5);
Say("terrain contact again (no gravity here: the rise goes on)", Running());
Look(30f, 0f, 0f);
Frames(40);
Say("look down 30: crouch", $"scale {player.transform.localScale}");
Look(0f, 0f, 0f);
Frames(40);
Say("look ahead: stand", $"scale {player.transform.localScale}");

// Destroy takes effect only at the end of a frame, so with no frames in between, each Touch finds
// the same nearest object again unless the game deactivates it.
for (int i = 0; i < 2; i++) Touch("Point");
for (int i = 0; i < 4; i++) Touch("Coin");
Frames(1);
Say("2 points and 4 coins touched", $"score {Text("Score Text")}, cash {PlayerPrefs.GetInt("Cash")}, sounds {Sounds()}, left: {Count("Point")} points, {Count("Coin")} coins");

Say("track before", Track());
// Takes the tile with the largest z, and among those the one whose x is closest to 0.
var ahead = GameObject.FindGameObjectsWithTag("Terrain").OrderByDescending(t => t.transform.position.z).ThenBy(t => Math.Abs(t.transform.position.x)).First();
// Sent directly because Frames only ever delivers OnCollisionStay.
player.SendMessage("OnCollisionEnter", new Collision(ahead));
Frames(1);
Say("front tile touched", Track());

Look(60f, 0f, 0f);
Frames(2);
Say("look down 60: pause", Gameplay());
Look(0f, 0f, 0f);
Frames(2);
Say("look up: resume", Gameplay());

Touch("Obstacle");
Frames(2);
Say("obstacle", $"{Gameplay()}, end score {Text("End Score Text")}, high scores {HighScores()}, price {Text("Price Text")}, Save Me interactable {Get<Button>("Save Me Button").interactable}");
// The interpolation runs left to right, so the click happens first and the cash and price are read
// after it.
Say("Save Me clicked", $"{Click("Save Me Button")}, cash {PlayerPrefs.GetInt("Cash")}, price {Text("Price Text")}");
Frames(2);
Say("revived", Gameplay());
Touch("Point");
Frames(1);
Touch("Obstacle");
Frames(2);
// Here the click comes last, so the end score and high scores show the values from before it.
Say("second obstacle", $"{Gameplay()}, end score {Text("End Score Text")}, high scores {HighScores()}, Save Me clicked {Click("Save Me Button")}");
Click("Slow Motion Button");
Frames(2);
Say("slow motion", $"timeScale {Time.timeScale}");

Click("Menu Button");
Frames(2);
Say("main menu again", $"{Text("High Score Text")}, cash {Text("Cash Text")}, quality {Quality()}, mixers {Mixers()}");
Click("Settings Button");
Frames(2);
Click("Reset Settings Button");
Say("settings reset", $"volume {Get<Slider>("Volume Slider").value}, mixers {Mixers()}, IsMuted {PlayerPrefs.GetInt("IsMuted")}, GraphicsQuality {PlayerPrefs.GetInt("GraphicsQuality")}, ShadowsQuality {PlayerPrefs.GetInt("ShadowsQuality")}");
Click("Settings Back Button");
Frames(2);
Click("High Scores Button");
Frames(2);
Say("high score menu", $"{HighScores()} shown as {string.Join(",", Enumerable.Range(0, 4).Select(i => Text("High Score " + i)))}");
Click("Reset High Scores Button");
Frames(2);
Say("high scores reset", HighScores());
Say("button sounds", $"{Get<AudioSource>("Reset High Scores Button").played.Count} click, through {Get<AudioSource>("Reset High Scores Button").outputAudioMixerGroup.name}");

// Find gives null for an inactive or absent object, so every helper throws NullReferenceException
// on a missing name.
T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
string Text(string name) => Get<Text>(name).text;
int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
// Returns the first of the four names that the current state matches, or "-" for an empty state or
// any other name.
string State(string name) => new[] { "Open", "Closed", "Play", "Pause" }.FirstOrDefault(Get<Animator>(name).GetCurrentAnimatorStateInfo(0).IsName) ?? "-";
string OpenMenus() => string.Join(", ", new[] { "Main Menu", "Settings Menu", "High Score Menu" }.Where(m => State(m) == "Open"));
string Quality() => QualitySettings.names[QualitySettings.GetQualityLevel()];
string HighScores() => string.Join(",", Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetInt("HighScore" + i)));
string Sounds() => string.Join(",", Get<AudioSource>("Player").played.Select(c => c.name));
string Mixers()
{
    var (normal, cardboard) = Scenes.Mixers();
    return $"{normal}/{cardboard}";
}
string Gameplay() =>
    $"start menu {State("Start Menu")}, end menu {State("End Menu")}, bottom menu {State("Bottom Menu")} (watching {Get<BottomMenuManager>("Head").enabled}), " +
    $"score {State("Score Text")} {Text("Score Text")}, player {Get<Rigidbody>("Player").constraints}, reticle {(GameObject.Find("Reticle") != null ? "on" : "off")}, pause {State("Pause Image")}";
string Running()
{
    var player = GameObject.Find("Player");
    var steps = Get<CardboardAudioSource>("Player");
    return $"force {Get<PlayerController>("Player").speed:0.##}, velocity {Get<Rigidbody>("Player").velocity}, position {player.transform.position}, " +
        $"yaw {player.transform.eulerAngles.y:0.#}, rig {GameObject.Find("Camera Rig").transform.position}, footsteps pitch {steps.pitch:0.##}{(steps.mute ? " muted" : "")}";
}
string Track()
{
    var tiles = GameObject.FindGameObjectsWithTag("Terrain");
    return $"{tiles.Length} tiles, rows at z {string.Join(",", tiles.Select(t => t.transform.position.z).Distinct().OrderBy(z => z))}, " +
        $"{Count("Obstacle")} obstacles, {Count("Point")} points, {Count("Coin")} coins";
}
static void Say(string step, object figures) => Console.WriteLine($"{step}: {figures}");

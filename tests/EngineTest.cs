/*
 * Resets the static engine state that tests would otherwise leak into each other (time scale 1,
 * quality level 4, random seed 1), which is also why parallel test runs are off. Its helpers load
 * a scene and run one frame, fetch a named object's component, or check layer 0 of an Animator for
 * its Open state.
 */
using Gamestrap;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty prefs and an empty scene, with the scene builders registered.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        QualitySettings.SetQualityLevel(4, true);
        UnityEngine.Random.InitState(1);
        SceneManager.LoadScene("Empty");
    }

    protected static void Load(ESceneNames scene)
    {
        SceneManager.LoadScene(scene.ToString());
        Frames(1);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool IsOpen(string name) => Get<Animator>(name).GetCurrentAnimatorStateInfo(0).IsName("Open");
}

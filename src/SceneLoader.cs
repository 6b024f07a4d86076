using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    //Load a scene with the string that is passed in
    public void LoadScene(string scene)
    {
        SceneManager.LoadScene(scene);
    }
}

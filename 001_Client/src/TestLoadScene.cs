/*
 * Loads build scene 2 additively on start and cycles it with scene 3. Reset reloads build scene 1
 * on its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using HitMonster.Game.Monster;

public class TestLoadScene : MonoBehaviour
{
    int SceneIndex = 2;

    private void Start()
    {
        SceneManager.LoadScene(SceneIndex, LoadSceneMode.Additive);
    }

    public void OnChangScene()
    {
        SceneIndex++;

        // Cycles between 2 and 3: 3 becomes 4, which wraps back to 2.
        if (SceneIndex >= 4)
        {
            SceneIndex = 2;
        }

        // GetSceneAt(1) is the second loaded scene, the additive one loaded earlier.
        SceneManager.UnloadSceneAsync(SceneManager.GetSceneAt(1));
        SceneManager.LoadScene(SceneIndex, LoadSceneMode.Additive);
    }

    public void OnReset()
    {
        // A single-mode load replaces every loaded scene, including the additive one.
        SceneManager.LoadScene(1);
    }
}

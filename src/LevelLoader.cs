/*
 * Loads the scene after or before the active one in build order, wrapping around at either end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : Singleton<LevelLoader>
{
    public void loadNextLevel()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(mod(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1, UnityEngine.Application.levelCount));
    }

    public void loadPreviousLevel()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(mod(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex - 1, UnityEngine.Application.levelCount));
    }

    /// <summary>
    /// Keeps the result in 0..m-1 even for negative x: mod(-1, 5) gives (-1 % 5 + 5) % 5 = 4, so
    /// going back from the first scene loads the last.
    /// </summary>
    private int mod(int x, int m)
    {
        return (x % m + m) % m;
    }
}

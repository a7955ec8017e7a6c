using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives on the persistent game data object and loads scenes for the other scripts.
/// </summary>
public class SceneTeleport : MonoBehaviour
{
    void Awake()
    {
        // keep this object across scene loads
        DontDestroyOnLoad(gameObject);
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}

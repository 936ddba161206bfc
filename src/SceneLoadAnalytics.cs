/*
 * Survives scene changes and loads the scene at build index 1, either in Start when no GDPR
 * handler is assigned or when that handler raises FirstSetGDPR.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoadAnalytics : MonoBehaviour
{
    [SerializeField] HandlerGDPR gdpr;
    bool isLoad = false;

    public static AsyncOperation SceneLoadAsync(int sceneBuildIndex)
    {
        return SceneManager.LoadSceneAsync(sceneBuildIndex);
    }

    public static void SceneLoad(int sceneBuildIndex)
    {
        SceneManager.LoadScene(sceneBuildIndex);
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (gdpr != null)
        {
            gdpr.FirstSetGDPR += OnGDPR;
        }
        else { isLoad = true; }
    }

    void OnGDPR()
    {
        // Unsubscribing here stops a later FirstSetGDPR raise from loading scene 1 again.
        gdpr.FirstSetGDPR -= OnGDPR;
        isLoad = true;
        SceneLoad(1);
    }

    private void Start()
    {
        if (isLoad)
        {
            SceneLoad(1);
        }
    }
}

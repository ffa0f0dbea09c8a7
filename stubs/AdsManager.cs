// Stand-in for the ads service: it prints which ad placement was asked for and shows no ad.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    /// <summary>
    /// One only, kept across scene loads.
    /// </summary>
    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void OnMainMenuButton()
    {
        print("ad placement: main menu");
    }

    public void OnReplayButton()
    {
        print("ad placement: replay");
    }

    public void OnLoadingGameplay()
    {
        print("ad placement: loading gameplay");
    }
}

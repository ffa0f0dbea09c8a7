/*
 * Scene-level button handlers for the end and pause panels. Each one sets Time.timeScale back to 1
 * first. The two that reload a scene also tell the ads manager when one is present.
 */
using UnityEngine;

public class BaseUi : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Home()
    {
        Time.timeScale = 1f;
        Application.LoadLevel("MainMenu");
        if(AdsManager.Instance!=null)
        {
            AdsManager.Instance.OnMainMenuButton();
        }
    }
    public void Replay()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnReplayButton();
        }
    }
    public void Resume()
    {
        Time.timeScale = 1f;
    }
}

/*
 * Starts an asynchronous scene load by name or by build index. While the load runs, each frame
 * copies its progress into a percentage label and a fill image, and sets ShowAds when the target
 * scene is "Env 1 city".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Zalrotro
{
	public class Loading : MonoBehaviour
	{
		AsyncOperation asynchOperation;

		public Text LoadingPercentage;
		public Image LoadingFiller;
		public bool ShowAds;

		public void LoadScene(string SceneName)
		{
			ShowAds = SceneName == "Env 1 city";
			asynchOperation = SceneManager.LoadSceneAsync(SceneName);
		}

		public void LoadScene(int SceneIndex)
		{
			// The index becomes a scene path and then a bare file name, so both overloads check
			// the same name.
			ShowAds = System.IO.Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(SceneIndex)) == "Env 1 city";
			asynchOperation = SceneManager.LoadSceneAsync(SceneIndex);
		}

		void Update()
		{
			if(asynchOperation != null)
			{
				// For example, a progress of 0.42 is shown as "42.0 %".
				LoadingPercentage.text = (asynchOperation.progress * 100f).ToString("00.0") + " %";
				LoadingFiller.fillAmount = asynchOperation.progress;

				if(asynchOperation.progress > 0.5f && ShowAds && AdsManager.Instance != null)
				{
					AdsManager.Instance.OnLoadingGameplay();
				}
			}
		}
	}
}

/*
 * Checks the app version against a server, then opens the "wheel" scene while a slider shows load
 * progress. Start runs LoadALevel, which waits for the version request and then either stops with
 * an error message, stops with the update panel shown, or starts the async scene load. Update then
 * maps that load's progress onto the slider. LoadAllGameAssets fetches seven asset bundles in turn
 * through AssetLoader and raises the slider between them before running LoadALevel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

using SFSLitJson;
using AppConstant;

public class Loader : MonoBehaviour {

	AsyncOperation async;
	public Slider slider;
	public GameObject initialLoaderBg;
	public Text progressText;

	[Space(10)]
    public UpdateDialog updatePanel;

	void Awake() {

	}

	void Start () {
		initialLoaderBg.SetActive(true);
		StartCoroutine(LoadALevel("wheel"));
		updatePanel.gameObject.SetActive(false);
	}

	void UpdateProgressText(string data) {
        progressText.text = data;
    }

	public IEnumerator LoadAllGameAssets() {
		yield return new WaitForSeconds(1);
		initialLoaderBg.SetActive(false);
		Debug.Log("downloading asset 1");
		slider.value = 0.1f;
		UpdateProgressText("LOADING 10 %");
		// Each download is awaited through yield return StartCoroutine, so the bundles are fetched
		// strictly in order and the slider moves only after the previous one finishes.
		yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("stw1", "GameS2W", true));
		Debug.Log("downloading asset 2");
		slider.value = 0.2f;
		UpdateProgressText("LOADING 20 %");
		yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("tc1", "Game90", true));
		Debug.Log("downloading asset 3");
		slider.value = 0.3f;
		UpdateProgressText("LOADING 35 %");
		yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("dc1", "GameDC", true));
		Debug.Log("downloading asset 4");
		slider.value = 0.4f;
		UpdateProgressText("LOADING 55 %");
		yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("jj1", "GameJJ_PS", true));
		Debug.Log("downloading asset 5");
		slider.value = 0.5f;
		UpdateProgressText("LOADING 75 %");
		yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("jj2", "GameJJ_16C", true));
		Debug.Log("downloading asset 6");
		slider.value = 0.6f;
		UpdateProgressText("LOADING 80 %");
		yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("rt1", "GameR", true));
		slider.value = 0.7f;
		UpdateProgressText("LOADING 90 %");
		yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("ab1", "GameAB", true));
		Debug.Log("downloading complete");
		StartCoroutine(LoadALevel("wheel"));
    }

	/// <summary>
	/// LoadALevel calls this only after its wait loop has seen isDone, so there it always returns
	/// the response body.
	/// </summary>
	private string jsonData(WWW www) {
		if (www.isDone) {
			return www.text;
		}
		return "not loaded";
	}

	IEnumerator LoadALevel(string levelName) {
		string data = string.Empty;
		string versionUrl = "https://games.example/login/gameHistoryREST/getversion";
		WWW www = new WWW(versionUrl);
		while (!www.isDone) yield return null;
		// when get successful response
		if (string.IsNullOrEmpty(www.error) && www.text != "") {
			data = jsonData(www);

		} else {
			// Reached on a request error or an empty body; the coroutine ends here, so no scene is
			// loaded and the message stays on screen.
			Debug.Log("Error Connecting to server");
			UpdateProgressText("Error Connecting to server");
			yield break;
		}

		// LitJson fills VersionObject by matching JSON keys to its property names; only D is
		// compared below.
		VersionObject json = JsonMapper.ToObject<VersionObject>(data);

		// Any difference from the build's Application.version, not only an older one, opens the
		// update panel and ends before the scene load.
		if (json.D != Application.version) {
			updatePanel.gameObject.SetActive(true);
			updatePanel.Upgrade();
			yield break;
		}

		Debug.Log("loading scene");
		yield return new WaitForSeconds(1);
		initialLoaderBg.SetActive(false);
		async = SceneManager.LoadSceneAsync(levelName);
        yield return async;
    }


    void Update() {
        // Unity's async load progress stops at 0.9 until the scene activates, so dividing by 0.9
        // stretches loading to 0–1, and the clamp keeps the bar at or above 0.7: for example, 0.45
        // gives 0.5, which is raised to 0.7.
        if (async != null) {
            //handle progress bar here
            float progress = Mathf.Clamp(async.progress / 0.9f, 0.7f, 1f);
            slider.value = progress;
        }
    }
}

 public class VersionObject {
 	public string P {get; set;}
 	public string D {get; set;}
 	public string M {get; set;}
 }

/*
 * Downloads a bundle, polling once per frame until it is done, then stores the request under the
 * asset name, reachable through the shared Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetLoader : MonoBehaviour {

	public static AssetLoader Instance;

	public Dictionary<string, WWW> assets = new Dictionary<string, WWW>();

	void Awake() {
		Instance = this;
	}

	public IEnumerator DownloadAsset(string bundle, string asset, bool isGame) {
		WWW www = new WWW("https://games.example/assets/" + bundle);
		while (!www.isDone) yield return null;
		assets[asset] = www;
		Debug.Log("downloaded " + bundle);
	}
}

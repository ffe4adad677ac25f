/*
 * Shows or hides the info panel after writing the given text.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanelContainer : MonoBehaviour {

	public Text info;

	public void EnablePanel(bool enable, string text) {
		info.text = text;
		gameObject.SetActive(enable);
	}
}

/*
 * Shows an alert by writing the given message into its Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertDialog : MonoBehaviour {

	public Text message;

	public void SetText(string text) {
		message.text = text;
	}
}

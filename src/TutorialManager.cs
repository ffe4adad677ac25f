/*
 * Shows or hides the tutorial, and plays its video while counting each play in UIManager.
 */
using UnityEngine;
using UnityEngine.Video;

public class TutorialManager : MonoBehaviour {

	public VideoPlayer video;

	public void EnablePanel(bool enable) {
		gameObject.SetActive(enable);
	}

	public void PrepareVideo() {
		video.Prepare();
		video.Play();
		UIManager.Instance.tutorialPlayed++;
	}
}

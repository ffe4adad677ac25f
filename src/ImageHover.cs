/*
 * Reports each click to onClick subscribers with the object's name and its assigned index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ImageHover : MonoBehaviour, IPointerClickHandler {

	public int index;

	public event System.Action<string, int> onClick;

	public void OnPointerClick(PointerEventData eventData) {
		onClick?.Invoke(gameObject.name, index);
	}
}

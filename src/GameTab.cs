/*
 * Holds one lobby tab's game buttons and its left and right button objects.
 */
using UnityEngine;
using UnityEngine.UI;


using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class GameTab : MonoBehaviour {

	public ImageHover[] gameButtons;

	public GameObject leftbutton;
	public GameObject rightbutton;
}

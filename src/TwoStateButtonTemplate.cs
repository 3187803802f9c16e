/*
 * Holds an atlas and sprite names for active, inactive, hover and pressed button states.
 */
using UnityEngine;

public class TwoStateButtonTemplate : MonoBehaviour
{
	public UIAtlas Atlas;
	public string ActiveIcon;
	public string InactiveIcon;
	public string HoverIcon;
	public string PressedIcon;
}

using UnityEngine;

/// <summary>
/// Subclasses implement OnMouseClicked. This class itself only declares the callback.
/// </summary>
public abstract class MouseClickListener : MonoBehaviour {

	/// <summary>
	/// Triggeres when mouse busy over the object on which this script is assigned. Only one mouse button should be pressed at a time
	/// </summary>
	/// <param name="button">Button. 0: left, 1: right, 2: middle</param>
	public abstract void OnMouseClicked(int button);
}

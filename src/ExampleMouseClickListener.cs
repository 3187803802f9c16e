/*
 * Logs this object's name on each OnMouseClicked call, ignoring which button was pressed.
 */
using UnityEngine;

public class ExampleMouseClickListener : MouseClickListener {

	public override void OnMouseClicked (int button)
	{
		Debug.Log("Mouse Clicked on object " + gameObject.name);
	}
}

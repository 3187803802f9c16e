using System;
using UnityEngine;

/// <summary>
///     Toggles the visibility of an object on user click of the button.
/// </summary>
[RequireComponent(typeof(UIImageButton))]
public class UIToggleObject : MonoBehaviour
{
    /// <summary>
    ///     All instances of this class.
    /// </summary>
    public static BetterList<UIToggleObject> list = new BetterList<UIToggleObject>();

    /// <summary>
    ///     Object to be toggled.
    /// </summary>
    public GameObject ToggledObject;
    /// <summary>
    ///     Group ID this button is loosely based on.
    /// </summary>
    public int Group;

    /// <summary>
    ///     UIImageButton reference to the toggle button.
    /// </summary>
    private UIImageButton toggleButton;

    private void Awake()
    {
        toggleButton = GetComponent<UIImageButton>();

        // Registered once in Awake, so repeated enabling does not add extra click handlers.
        UIEventListener.Get(this.gameObject).onClick += this.OnToggleButtonClicked;
    }

    private void OnEnable()
    {
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>
    ///     Callback when the toggle button is pressed. Toggles the object's activeness.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    private void OnToggleButtonClicked(GameObject sender)
    {
        // Flips the object's own active flag, so a disabled parent can still leave it hidden.
        this.ToggledObject.gameObject.SetActive(!this.ToggledObject.activeSelf);
    }
}

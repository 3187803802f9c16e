using UnityEngine;

/// <summary>
///     Header bar that handles the help and exit buttons.
/// </summary>
public class UIHeaderBar : MonoBehaviour {

    public UIImageButton helpButton;
    public UIImageButton exitButton;

    private void OnEnable()
    {
        // Added on every enable and taken off in OnDisable, so each button has one handler.
        UIEventListener.Get(helpButton.gameObject).onClick += OnHelpButtonPressed;
        UIEventListener.Get(exitButton.gameObject).onClick += OnExitButtonPressed;
    }

    private void OnDisable()
    {
        UIEventListener.Get(helpButton.gameObject).onClick -= OnHelpButtonPressed;
        UIEventListener.Get(exitButton.gameObject).onClick -= OnExitButtonPressed;
    }

    private void OnHelpButtonPressed(GameObject sender)
    {
        Debug.Log(PathUtils.GetHelpPdfPath(false));
        // Opens the help document with the system viewer; the log line shows which path was used.
        Application.OpenURL(PathUtils.GetHelpPdfPath(false));
    }

    private void OnExitButtonPressed(GameObject sender)
    {
        Application.Quit();
    }
}

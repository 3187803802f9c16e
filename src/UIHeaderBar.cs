using UnityEngine;

/// <summary>
///     Header bar that handles the help and exit buttons.
/// </summary>
public class UIHeaderBar : MonoBehaviour {

    public UIImageButton helpButton;
    public UIImageButton exitButton;

    private void OnEnable()
    {
        // Handlers are added on every enable and never removed, so each re-enable adds another
        // handler.
        UIEventListener.Get(helpButton.gameObject).onClick += OnHelpButtonPressed;
        UIEventListener.Get(exitButton.gameObject).onClick += OnExitButtonPressed;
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

using UnityEngine;

/// <summary>
///     InfoWindow UI element.
/// </summary>
public class UIInfoWindow : MonoBehaviour
{
    /// <summary>
    ///     Button that closes this window.
    /// </summary>
    public UIImageButton closeButton;

    /// <summary>
    ///     Label containing the info.
    /// </summary>
    public UILabel InfoTextLabel;
    
    /// <summary>
    ///     Label containing the title.
    /// </summary>
    public UILabel TitleTextLabel;

    public void SetText(string title, string info)
    {
        this.TitleTextLabel.text = title;
        this.InfoTextLabel.text = info;
    }

    /// <summary>
    /// Virtual so subclasses can extend setup; the close handler deactivates the window.
    /// </summary>
    protected virtual void Awake()
    {
        // closeButton must be assigned or the click handler registration throws.
        UIEventListener.Get(this.closeButton.gameObject).onClick += this.OnCloseButtonClick;
    }

    protected virtual void OnCloseButtonClick(GameObject sender)
    {
        gameObject.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// Like UIButtonTween, but instead of using color tints it uses sprite changes. Hover when active,
/// Pressed when pressed, and the InactiveSprite when disabled.  If not any of those then we show the
/// active sprite.
/// 
/// setEnabled() changes the state.
/// </summary>
public class UITwoStateButton : MonoBehaviour
{
    public UISprite target;
    public string activeSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string inactiveSprite;
    
    /// <summary>
    /// Starts false, so the button shows inactiveSprite until setEnabled(true) is called.
    /// </summary>
    private bool buttonEnabled;
    
    public bool isEnabled()
    {
        return buttonEnabled;
    }

    public void setEnabled( bool enabled )
    {
        buttonEnabled = enabled;
        UpdateImage();
    }
    
	/// <summary>
	/// If target is unset, the first UISprite found in this object or its children is used; with
	/// none, every image update does nothing.
	/// </summary>
	void OnEnable()
	{
		if (target == null)
		{
			target = GetComponentInChildren<UISprite>();
		}

        UpdateImage();
	}
    
    void UpdateImage()
    {
        if ( target != null )
        {
            // While enabled, hover state is read from UICamera so a re-enable under the pointer
            // shows the hover sprite at once.
            if ( buttonEnabled )
            {
                target.spriteName = UICamera.IsHighlighted(gameObject) ? hoverSprite : activeSprite;
            }
            else
            {
                target.spriteName = inactiveSprite;
            }
            
            // Sprites may differ in size, so each swap resizes the widget to the new sprite's
            // pixel size.
            target.MakePixelPerfect();
        }
        
    }

    /// <summary>
    /// Hover is ignored while disabled, so the inactive sprite stays in place.
    /// </summary>
    void OnHover( bool isOver )
    { 
        if ( buttonEnabled && target != null ) 
        { 
            target.spriteName = isOver ? hoverSprite : activeSprite; 
            target.MakePixelPerfect(); 
        } 
    }
    
    /// <summary>
    /// Pressing shows pressedSprite even when disabled; release falls back to UpdateImage, which
    /// restores hover, active or inactive.
    /// </summary>
    void OnPress( bool pressed ) 
    { 
        if ( pressed && target != null ) 
        { 
            target.spriteName = pressedSprite;
            target.MakePixelPerfect(); 
        } 
        else
        {
            UpdateImage();
        }
    }
}

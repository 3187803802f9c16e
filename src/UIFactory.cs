using UnityEngine;

/// <summary>
///     Factory for constructing NGUI elements, fills in components with templates.
/// </summary>
public class UIFactory : MonoBehaviour
{
    public static UIFactory Instance { get; private set; }

    /// <summary>
    ///     Atlas to use when button template does not define one.
    /// </summary>
    public UIAtlas DefaultAtlas;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    ///     Creates a two state button UI element filled in with the provided information.
    /// </summary>
    /// <param name="template">Button template, which defines all icons, atlases and text labels used.</param>
    /// <param name="parent">Parent transform for the new button.</param>
    /// <returns>
    ///     GameObject containing the two-state button.
    /// </returns>
    public GameObject CreateTwoStateButton(TwoStateButtonTemplate template, Transform parent)
    {
        // TwoStateButtonPrefab must have a UITwoStateButton component, or the next lines throw.
        var buttonGo = Instantiate(TwoStateButtonPrefab) as GameObject;

        var buttonReferenceComponent = buttonGo.GetComponent<UITwoStateButton>();

        // Templates without their own atlas fall back to the factory default.
        if (template.Atlas == null)
        {
            buttonReferenceComponent.target.atlas = DefaultAtlas;
        }
        else
        {
            buttonReferenceComponent.target.atlas = template.Atlas;
        }

        buttonReferenceComponent.inactiveSprite = template.InactiveIcon;
        buttonReferenceComponent.activeSprite = template.ActiveIcon;
        buttonReferenceComponent.hoverSprite = template.HoverIcon;
        buttonReferenceComponent.pressedSprite = template.PressedIcon;
        // New buttons always start showing the inactive sprite.
        buttonReferenceComponent.target.spriteName = buttonReferenceComponent.inactiveSprite;

        // Position is kept across reparenting, and scale reset, so the prefab layout survives
        // under the new parent.
        var localPosition = buttonGo.transform.localPosition;

        buttonGo.transform.parent = parent;
        buttonGo.transform.localPosition = localPosition;
        buttonGo.transform.localScale = Vector3.one;

        return buttonGo;
    }

    public GameObject TwoStateButtonPrefab;
}

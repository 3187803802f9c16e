/*
 * Builds a shared set of IMGUI styles and header rectangles in static fields when the component
 * awakes. On its first OnGUI call it installs some of these styles into the active GUI skin. Awake
 * needs at least two entries in Textures. The first backs the widget area and the shaded button's
 * normal state. The second backs the shaded button's hover state and the widget bar. Because the
 * styles are static, a later instance's Awake rebuilds them all and takes over Instance.
 */
using UnityEngine;
using System;

[Obsolete("Replaced by new NGUI based GUI")]
public class GUIGlobals : MonoBehaviour
{

    private bool initialized = false;

    public static GUIGlobals Instance
    {
        get { return instance; }
        set { instance = value; }
    }

    public static float TweenTime = 0.165f;
    public static float HeaderHeight = 30.0f;
    public static float ScreenHeaderHeight = 44.0f;
    public static Rect HeaderRect;
    public static Rect LogoRect;

    public Texture2D[] Textures;
    public static GUIStyle StyleButtonPlain;
    public static GUIStyle StyleWidgetArea;
    public static GUIStyle StyleButtonShaded;
    public static GUIStyle StyleWidgetBar;
    public static GUIStyle StyleLabel;
    public static GUIStyle StyleLabelH1;

    public Color32 ColorGALDEREL_Blue = new Color32(98, 131, 147, 212);
    public Color32 ColorGALDEREL_Black = new Color32(08, 08, 08, 212);

    private static GUIGlobals instance;

    private void Awake()
    {
        Instance = this;

        // HeaderRect is computed once, here, from the screen width at that moment, with
        // ScreenHeaderHeight as its height.
        GUIGlobals.HeaderRect = new Rect(0, 0, Screen.width, ScreenHeaderHeight);
        GUIGlobals.LogoRect = new Rect(6.0f, 6.0f, 200.0f, 32.0f);

        GUIGlobals.StyleButtonPlain = new GUIStyle();
        GUIGlobals.StyleButtonPlain.alignment = TextAnchor.MiddleCenter;

        GUIGlobals.StyleWidgetArea = new GUIStyle();
        GUIGlobals.StyleWidgetArea.normal.background = this.Textures[0];
        GUIGlobals.StyleWidgetArea.stretchWidth = true;
        GUIGlobals.StyleWidgetArea.stretchHeight = true;
        // A 16-pixel border keeps the texture's edges unstretched while the middle scales, and the
        // overflow draws the background 16 pixels past the rect on every side.
        GUIGlobals.StyleWidgetArea.border = new RectOffset(16, 16, 16, 16);
        GUIGlobals.StyleWidgetArea.overflow = new RectOffset(16, 16, 16, 16);

        // Starts as a copy of the widget area style, so it begins with that style's background,
        // stretch, border and overflow before the lines below set them.
        GUIGlobals.StyleButtonShaded = new GUIStyle(GUIGlobals.StyleWidgetArea);
        GUIGlobals.StyleButtonShaded.alignment = TextAnchor.MiddleCenter;
        GUIGlobals.StyleButtonShaded.normal.background = this.Textures[0];
        GUIGlobals.StyleButtonShaded.hover.background = this.Textures[1];
        GUIGlobals.StyleButtonShaded.stretchWidth = true;
        GUIGlobals.StyleButtonShaded.stretchHeight = true;
        GUIGlobals.StyleButtonShaded.border = new RectOffset(16, 16, 16, 16);
        GUIGlobals.StyleButtonShaded.overflow = new RectOffset(16, 16, 16, 16);

        // Inherits all widget area settings and swaps only the normal background, to the second
        // texture.
        GUIGlobals.StyleWidgetBar = new GUIStyle(GUIGlobals.StyleWidgetArea);
        GUIGlobals.StyleWidgetBar.normal.background = this.Textures[1];

        GUIGlobals.StyleLabel = new GUIStyle();
        GUIGlobals.StyleLabel.normal.textColor = this.ColorGALDEREL_Black;
        GUIGlobals.StyleLabel.fontSize = 12;
        GUIGlobals.StyleLabel.alignment = TextAnchor.UpperLeft;
        GUIGlobals.StyleLabel.padding = new RectOffset(4, 4, 4, 4);

        GUIGlobals.StyleLabelH1 = new GUIStyle();
        GUIGlobals.StyleLabelH1.normal.textColor = this.ColorGALDEREL_Blue;
        GUIGlobals.StyleLabelH1.fontStyle = FontStyle.BoldAndItalic;
        GUIGlobals.StyleLabelH1.fontSize = 18;
        GUIGlobals.StyleLabelH1.alignment = TextAnchor.MiddleLeft;
        GUIGlobals.StyleLabelH1.padding = new RectOffset(4, 4, 4, 4);
    }

    /// <summary>
    /// GUI.skin can only be changed during OnGUI, so the skin is set on the first call and the flag
    /// skips it afterwards.
    /// </summary>
    private void OnGUI()
    {
        if (!this.initialized)
        {
            GUI.skin.button = GUIGlobals.StyleButtonShaded;
            GUI.skin.window = GUIGlobals.StyleWidgetArea;
            GUI.skin.label = GUIGlobals.StyleLabel;
            GUI.skin.scrollView.normal.textColor = this.ColorGALDEREL_Black;

            this.initialized = true;
        }
    }
}

/*
 * Runs a menu of four scaling panels. Each menu button toggles its own panel's TweenScale, plays
 * the other three backward and clears the UIToggle on ThisSprite. OnColorPanel plays the option
 * and color picker panels forward and sets the toggle, and OffColorPanel plays all four backward
 * and clears it.
 */
using UnityEngine;

public class OffGameObject : MonoBehaviour
{
    public GameObject VerPanel;
    public GameObject CamPanel;
    public GameObject OptPanel;
    public GameObject ColorpickerPanel;
    public GameObject ThisSprite;

    public GameObject VersionButton;
    public GameObject CameraButton;
    public GameObject OptionButton;

    void Awake()
    {

        // Any inspector value is replaced, so ThisSprite and this.transform reach the same
        // UIToggle below.
        ThisSprite = this.gameObject;
    }

    void Start()
    {


        // Buttons must be assigned before Start; += keeps any click handlers already on their
        // listeners.
        UIEventListener.Get(VersionButton).onClick += VerButtonMethod;
        UIEventListener.Get(CameraButton).onClick += CamButtonMethod;
        UIEventListener.Get(OptionButton).onClick += OptButtonMethod;
    }

    void VerButtonMethod(GameObject Sender)
    {

        // Toggle flips this panel's direction, so a second click on the same button closes it.
        VerPanel.GetComponent<TweenScale>().Toggle();
        CamPanel.GetComponent<TweenScale>().PlayReverse();
        OptPanel.GetComponent<TweenScale>().PlayReverse();
        ColorpickerPanel.GetComponent<TweenScale>().PlayReverse();

        ThisSprite.GetComponent<UIToggle>().Set(false);
    }
    void CamButtonMethod(GameObject Sender)
    {

        VerPanel.GetComponent<TweenScale>().PlayReverse();
        CamPanel.GetComponent<TweenScale>().Toggle();
        OptPanel.GetComponent<TweenScale>().PlayReverse();
        ColorpickerPanel.GetComponent<TweenScale>().PlayReverse();
        ThisSprite.GetComponent<UIToggle>().Set(false);
    }
    void OptButtonMethod(GameObject Sender)
    {

        VerPanel.GetComponent<TweenScale>().PlayReverse();
        CamPanel.GetComponent<TweenScale>().PlayReverse();
        OptPanel.GetComponent<TweenScale>().Toggle();
        ColorpickerPanel.GetComponent<TweenScale>().PlayReverse();
        ThisSprite.GetComponent<UIToggle>().Set(false);
    }

    public void OffObj()
    {
        this.transform.gameObject.SetActive(false);

    }
    public void SetToggleFalse()
    {

        this.transform.GetComponent<UIToggle>().Set(false);
    }

    public void OnColorPanel()
    {
        VerPanel.GetComponent<TweenScale>().PlayReverse();
        CamPanel.GetComponent<TweenScale>().PlayReverse();
        // The option panel opens along with the color picker.
        OptPanel.GetComponent<TweenScale>().PlayForward();
        ColorpickerPanel.GetComponent<TweenScale>().PlayForward();

        this.transform.GetComponent<UIToggle>().Set(true);
        ThisSprite.GetComponent<UIToggle>().Set(true);
    }

    public void OffColorPanel()
    {
        VerPanel.GetComponent<TweenScale>().PlayReverse();
        CamPanel.GetComponent<TweenScale>().PlayReverse();
        OptPanel.GetComponent<TweenScale>().PlayReverse();
        ColorpickerPanel.GetComponent<TweenScale>().PlayReverse();

        this.transform.GetComponent<UIToggle>().Set(false);
        ThisSprite.GetComponent<UIToggle>().Set(false);
    }
}

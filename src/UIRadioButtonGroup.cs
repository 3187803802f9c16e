/*
 * Manages a row of two-state buttons so that at most one is on. A click switches the previous
 * button off and the clicked one on, firing OnButtonDeactivated and OnButtonActivated with their
 * indices. Half a second after Start, buttons are collected from the children and can be laid out
 * in a row. Then, without firing events, either all are switched off (inactiveAllowed) or the
 * current or first one is switched on. activeButtonIndex is -1 while none is on. AddButton adds
 * buttons later, and ActivateButtonWithIndex lets other code select one, with events optional.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     Group of two-state buttons of which one is active at a time.
/// </summary>
public class UIRadioButtonGroup : MonoBehaviour {

    public UILabel Label;

    public int ButtonSpacing = 40;
    public bool PivotLeft = true;

    public int activeButtonIndex;
    public bool inactiveAllowed;

    public bool AutoLayout = false;

    public List<UITwoStateButton> buttons;

    public event Action<int> OnButtonActivated;
    public event Action<int> OnButtonDeactivated;

    /// <summary>
    /// An index of -1 clears the whole group. Otherwise the current button is switched off before
    /// the new one is switched on, and both steps honour fireEvents.
    /// </summary>
    public void ActivateButtonWithIndex(int newActiveBtnIndex, bool fireEvents) {
        if (newActiveBtnIndex == -1) {
            DeactivateAllButtons();
            return;
        }

        if (activeButtonIndex != -1) {
            DeactivateButton(activeButtonIndex, fireEvents);
        }

        ActivateButton(newActiveBtnIndex, fireEvents);
    }

    private void Awake() {
    }

    void Start()
    {
        StartCoroutine(SetUpButtonsAfterDelay());
    }

    private IEnumerator SetUpButtonsAfterDelay()
    {
        yield return new WaitForSeconds(0.5f);
        // Children at indices 3, 4 and 5 are destroyed when the group has them; Destroy finishes
        // at frame end, so the scan below waits one frame and no longer finds them.
        if (this.transform.childCount > 5)
        {
            Destroy(this.transform.GetChild(3).transform.gameObject);
            Destroy(this.transform.GetChild(4).transform.gameObject);
            Destroy(this.transform.GetChild(5).transform.gameObject);
        }
        yield return null;
        // The list is rebuilt from scratch, so buttons added earlier through AddButton are found
        // again only as active children.
        buttons = new List<UITwoStateButton>();
        buttons.AddRange(GetComponentsInChildren<UITwoStateButton>());
        AttachEventHandlers();
        if (buttons.Count > 0)
        {
            if (AutoLayout)
                RefreshLayout();
            if (inactiveAllowed)
                DeactivateAllButtons();
            else
                ActivateFirstButton();
        }
    }

    /// <summary>
    /// Setting transform.parent keeps the world position, so the old local position is restored
    /// afterwards and the scale is reset to 1.
    /// </summary>
    public void AddButton(UITwoStateButton btn) {
        // store the original local position
        var localPosition = btn.transform.localPosition;

        // reparent
        btn.transform.parent = transform;
        btn.transform.localPosition = localPosition;
        btn.transform.localScale = Vector3.one;

        buttons.Add(btn);
        
        UIEventListener.Get(btn.gameObject).onClick += OnButtonClicked;

        if(AutoLayout) { 
            RefreshLayout();
        }
    }

    /// <summary>
    /// With PivotLeft, button i sits at i * ButtonSpacing: 0, 40 and 80 for three buttons at 40.
    /// Otherwise the row ends at the origin, and the same three sit at -120, -80 and -40.
    /// </summary>
    private void RefreshLayout() {
        for(var i = 0; i < buttons.Count; i++){
            var pos = buttons[i].gameObject.transform.localPosition;
            if(PivotLeft) {
                pos.x = i * ButtonSpacing;
            }
            else {
                pos.x = -(ButtonSpacing * buttons.Count) + i * ButtonSpacing;
            }
            buttons[i].gameObject.transform.localPosition = pos;
            buttons[i].target.MakePixelPerfect();
        }

        // A present, active label is right-pivoted just left of the row: at -10 when the row
        // starts at 0, otherwise 20 pixels before the row start (-140 for three buttons at 40).
        if(Label != null && Label.gameObject.activeSelf)
        {
            var pos = Label.gameObject.transform.localPosition;
            if (PivotLeft)
            {
                Label.pivot = UIWidget.Pivot.Right;
                pos.x = -10;

            }
            else
            {
                Label.pivot = UIWidget.Pivot.Right;
                pos.x = -(ButtonSpacing * buttons.Count) - 20;
            }
            
            Label.gameObject.transform.localPosition = pos;
            Label.MakePixelPerfect();
           
        }
    }

    /// <summary>
    /// Without inactiveAllowed, clicking the active button does nothing. With it, that click
    /// switches the button off and leaves the group at -1.
    /// </summary>
    private void OnButtonClicked(GameObject sender) {
        var newActiveBtnIndex = GetIndexOfButton(sender);

        if (!inactiveAllowed) {
            if (activeButtonIndex != newActiveBtnIndex) {
                DeactivateButton(activeButtonIndex);
                ActivateButton(newActiveBtnIndex);
            }
        }
        else {
            if (activeButtonIndex != newActiveBtnIndex) {
                DeactivateButton(activeButtonIndex);
                ActivateButton(newActiveBtnIndex);
            }
            else {
                DeactivateButton(newActiveBtnIndex);
                activeButtonIndex = -1;
            }
            
        }
    }

    private void ActivateButton(int index) {
        ActivateButton(index, true);
    }

    /// <summary>
    /// A negative index is ignored, so a call with -1, meaning no active button, changes nothing.
    /// </summary>
    private void ActivateButton(int index, bool fireEvents) {
        if (index < 0) {
            return;
        }

        buttons[index].setEnabled(true);
        activeButtonIndex = index;
        if (OnButtonActivated != null && fireEvents) {
            OnButtonActivated(index);
        }
    }

    private void DeactivateButton(int index) {
        DeactivateButton(index, true);
    }

    /// <summary>
    /// Leaves activeButtonIndex unchanged; callers either activate another button next or set it to
    /// -1 themselves.
    /// </summary>
    private void DeactivateButton(int index, bool fireEvents) {
        if (index < 0) {
            return;
        }

        buttons[index].setEnabled(false);
        if (OnButtonDeactivated != null && fireEvents) {
            OnButtonDeactivated(index);
        }
    }

    /// <summary>
    /// Returns -1 when the object is not one of the group's buttons.
    /// </summary>
    private int GetIndexOfButton(GameObject btn) {
        for (var i = 0; i < buttons.Count; i++) {
            if (buttons[i].gameObject == btn) {
                return i;
            }
        }

        return -1;
    }

    private void AttachEventHandlers() {
        for (var i = 0; i < buttons.Count; i++) {
            // Taken off first, so a button wired by AddButton is not wired twice.
            UIEventListener.Get(buttons[i].gameObject).onClick -= OnButtonClicked;
            UIEventListener.Get(buttons[i].gameObject).onClick += OnButtonClicked;
        }
    }

    /// <summary>
    /// Switches every button off first, without events, so that only the kept or first button ends
    /// up on.
    /// </summary>
    private void ActivateFirstButton() {
        for (var i = 0; i < buttons.Count; i++) {
            DeactivateButton(i, false);
        }

        // A selection made before setup, such as the current camera's button, is kept.
        if (activeButtonIndex < 0 || activeButtonIndex >= buttons.Count)
            activeButtonIndex = 0;

        ActivateButton(activeButtonIndex, false);
    }

    private void DeactivateAllButtons() {
        for (var i = 0; i < buttons.Count; i++) {
            DeactivateButton(i, false);
        }

        activeButtonIndex = -1;
    }
}

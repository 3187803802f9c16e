/*
 * Shows TooltipText when the tooltip message arrives, and clears the tooltip when it ends.
 */
using UnityEngine;

public class UIShowTooltip : MonoBehaviour {

	public string TooltipText;

	private void OnTooltip(bool show){
		if (show) {
			UITooltip.ShowText(TooltipText);
		} else {
			UITooltip.ShowText(null);
		}
	}

}

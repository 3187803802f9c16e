using System.Text.RegularExpressions;
using UnityEngine;

/**
 * Hides the lower LOD version of the model with the higher LOD version is loaded.
 * 
 * Deactivates the lower LOD version of the GameObject this is attached to,
 * reactivates it when the higher LOD version is destroyed.
 */
public class ReplaceLowerLod : MonoBehaviour {

	/** Lower LOD version of this object */
	private GameObject lowerVersion;

	private string LodIdentifier = @"REGION_z(?<tz>\d+)x(?<tx>\d+)y(?<ty>\d+)_LOD(?<lod>\d+)";
	
	public void Start() {
		// extract name from current object
		var lowerName = GetLowerLodName();

		// The lower model must already be in the scene when this starts, because only a name
		// lookup is done.
		lowerVersion = FindLowerVersion(lowerName);
		
		if (lowerVersion == null) {
			Debug.LogError("Lower LOD object for " + gameObject.name + " not found: " + lowerName);
			return;
		}

	}

	public void Replace() {
		if(lowerVersion != null) {
			// Called when the higher model is ready to show, so both versions are never visible at
			// once.
			lowerVersion.SetActive(false);
		}
	}

	public void OnDestroy() {
		// Destroying the higher model restores the lower one, so the region never goes empty.
		if (lowerVersion != null) {
			lowerVersion.SetActive(true);
		}
	}

	private GameObject FindLowerVersion(string name) {
		return GameObject.Find(name);
	}

	private string GetLowerLodName() {
		var lodRegex = new Regex(LodIdentifier);
		var match = lodRegex.Match(gameObject.name);
		if (match.Success) {
			// For "REGION_z1x2y3_LOD2" this yields "REGION_z1x2y3_LOD1".
			var lod = int.Parse(match.Groups["lod"].Value) - 1;
			return "REGION_z" + match.Groups["tz"].Value + "x" + match.Groups["tx"].Value + "y" + match.Groups["ty"].Value + "_LOD" + lod;
		} else {
			Debug.LogError("GameObject name did not match: " + gameObject.name);
			return null;
		}
	}


}

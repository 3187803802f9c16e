using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Streams a scene section in additively while a collider sits inside this trigger, and unloads it
/// when the collider leaves.
/// </summary>
public class LoadScript : MonoBehaviour {
	
	public string sceneName;					// name of scene to load when player reaches location
	public string unloadNode;			// node that houses all scene content and just be unloaded when leaving the area

	private AsyncOperation loader;				// async op for loading the level
	
	enum SceneStatus {
		Inactive = 0,
		Loading = 1,
		Active = 2,
		Unloading = 3
	}
	private SceneStatus status = SceneStatus.Inactive;
	
	private GameObject rootNode;				// reference to the root node when scene is loaded, for destroying it afterwards
	public string fatherScene;					// the scene that contains this one

	private List<LoadScript> children = new List<LoadScript>();
	
	void Start(){
		if(string.IsNullOrEmpty(sceneName)){
			// With no explicit name, the object name minus its bounding-box suffix is used, so
			// "Hall_bbox" loads scene "Hall".
			sceneName = gameObject.name.Replace("_bbox", string.Empty).Replace("_BBOX", string.Empty);
		}

		if(string.IsNullOrEmpty(unloadNode)){
			// By default the loaded scene must contain a top-level object named
			// "<sceneName>_root", e.g. "Hall_root".
			unloadNode = sceneName + "_root";
		}
	}
    
		
	void Update(){
		// Destruction is deferred to Update so the state change from a trigger callback takes
		// effect on the next frame.
		if (status == SceneStatus.Unloading) {
			destroySceneRoot();
		}
	}

    void OnTriggerEnter(Collider other)
	{
		// Only an inactive section starts a load; re-entering while loading, active or unloading
		// is ignored.
		if (status != SceneStatus.Inactive) return;
		StartCoroutine(loadScene());
    }
	
	void OnTriggerExit(Collider other){
		unloadScene();
	}
	
	private IEnumerator loadScene(){
		Debug.Log("Loading scene " + sceneName);
		loader = Application.LoadLevelAdditiveAsync(sceneName);
		status = SceneStatus.Loading;
		yield return loader;
		Debug.Log("Finished loading scene " + sceneName);
		
		status = SceneStatus.Active;

		rootNode = GameObject.Find(unloadNode);
		if(rootNode == null){
			Debug.LogError("Scene loaded but sceneRoot not found: " + sceneName);
		}

		// Without a root there are no child sections; the switcher is still notified.
		var childRoot = rootNode != null ? rootNode.transform.Find("childScenes") : null;
		if (childRoot != null) {
			foreach(Transform child in childRoot){
				var cScript = child.gameObject.GetComponent<LoadScript>();
				children.Add(cScript);
			}
		}
		
		// notify anyone that might care
		try{
			// Exceptions are swallowed so a missing or failing switcher never stops the section
			// from staying loaded.
			StateSwitcherTagged.GetInstance().NewSceneLoaded(rootNode);
		}
		catch{}
	}
	
	private void unloadScene(){
		if(rootNode != null){
			// notify components we're unloading the scene
			try{
				StateSwitcherTagged.GetInstance().UnloadingScene(rootNode);
			}
			catch{}
		}

		// Nested sections are unloaded with their parent, since their content lives under this
		// root.
		foreach (var childScene in children) {
			childScene.unloadScene();
		}

		switch (status) {
		case SceneStatus.Inactive:
			Debug.Log("Trying to unload inactive scene " + sceneName);
			break;
			
		case SceneStatus.Loading:
			Debug.Log("Trying to unload " + sceneName + ", scene still loading... waiting to unload");
			// A section still loading cannot be destroyed yet; the coroutine waits for the load
			// and then re-runs this method.
			StartCoroutine(waitThenUnload());
			break;
			
		case SceneStatus.Active:
			Debug.Log("Unloading scene " + unloadNode);
			status = SceneStatus.Unloading;
			break;
			
		case SceneStatus.Unloading:
			Debug.LogError("Trying to unload " + sceneName + ", scene is already unloading... weird");
			break;
			
		}
	}
	
	private void destroySceneRoot(){
		Destroy(rootNode);
		// The child sections lived under the root and go with it.
		children.Clear();
		// Destroying the root alone leaves its assets in memory; unloading unused assets and
		// collecting frees them.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		status = SceneStatus.Inactive;
	}
	
	private IEnumerator waitThenUnload(){
		yield return loader;
		unloadScene();
	}
	
}

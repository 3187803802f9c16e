using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps one object list per state tag and shows only the objects of the current state, e.g. to
/// compare design versions.
/// </summary>
public class StateSwitcherTagged : MonoBehaviour {

	private static StateSwitcherTagged instance;

	public bool RaisePlayerOnSwitch = true;
	
	// tags
	public string[] stateLabels;
	/// <summary>
	/// Each index here is one state; stateLabels uses the same indices.
	/// </summary>
	public string[] stateTags;
	
	// state
	public int currentState = 0;
	
	// hotkey
	public bool enableHotkey = false;
	
	// optional persistent root node to load tags hieararchies from
	public int buttonPosition;
	public GameObject RootNode;
	
	private List<GameObject>[] objects;

	public static StateSwitcherTagged GetInstance() {
		return instance;
	}
	
	public void NewSceneLoaded(GameObject rootNode){
		// find objects and add to lists

		for(int i = 0; i < stateTags.Length; i++){
			// The lists, made in Awake, persist across loads, so objects from several loaded
			// sections accumulate per tag.
			// Searches the whole scene for active tagged objects, not just rootNode; Contains
			// keeps repeats out.
			GameObject[] results = GameObject.FindGameObjectsWithTag(stateTags[i]);
			if(results != null){
				for(int j = 0; j < results.Length; j++){
					if(!objects[i].Contains(results[j])){
						objects[i].Add(results[j]);
					}
				}
			}
		}
        
        // Reapplies the current state so newly loaded objects match what is already shown.
        activateState(currentState);
		
	}
	
	public void UnloadingScene(GameObject rootNode){
		// remove objects associated with this scene
		for(int i = 0; i < stateTags.Length; i++){
			List<GameObject> toRemove = new List<GameObject>();
			for(int j = 0; j < objects[i].Count; j++){
				// Compares against the top-level root, so objects must sit under the scene root to
				// be removed.
				if(objects[i][j].transform.root == rootNode.transform){
					toRemove.Add(objects[i][j]);
				}
			}
		
			for(int j = 0; j < toRemove.Count; j++){
				objects[i].Remove(toRemove[j]);
			}
		}
	}
	
	private void Awake(){
		// Set in Awake so loaders calling GetInstance in their own Start find it.
		instance = this;
		
		// Must exist before any NewSceneLoaded call, which indexes into it; a state without
		// objects yet has an empty list.
		objects = new List<GameObject>[stateTags.Length];
		for(int i = 0; i < objects.Length; i++){
			objects[i] = new List<GameObject>();
		}
	}
	
	// Use this for initialization
	private void Start () {
		// set names to tags if not set
		if(stateLabels == null || stateLabels.Length == 0){
			stateLabels = new string[stateTags.Length];
		}
		
		// if root node defined, use it instead of the whole scene
		if(RootNode != null){
			NewSceneLoaded(RootNode);
		}
		
		
	}
	
	// Update is called once per frame
	private void Update () {
		// hotkey etc.
		if(enableHotkey && Input.GetKeyUp(KeyCode.V)){
			if(Input.GetKey(KeyCode.LeftShift)){
				previousState();
			}
			else{
				nextState();
			}
		}
	}

	private void OnGUI(){
		DrawGUI();
	}

    public void DrawGUI()
    {
		string label = stateLabels[currentState];
		if(label == null || label == string.Empty){
			label = stateTags[currentState];
		}

		if(GUI.Button(new Rect(170, Screen.height - 100 + 10, 200, 50), label)){
			nextState();
		}
    }
	
	private void nextState(){
		currentState += 1;
		// Wraps around, e.g. with 3 tags state 2 goes to 0.
		if(currentState > objects.Length-1){
			currentState = 0;
		}
		
		activateState(currentState);
	}
	
	private void previousState(){
		currentState -= 1;
		if(currentState < 0){
			currentState = objects.Length-1;
		}
		
		activateState(currentState);
	}	
	
    private void activateState(int state){
		for(int i = 0; i < objects.Length; i++){
			if(i != state){
				for(int j = 0; j < objects[i].Count; j++){
					objects[i][j].SetActive(false);
				}
			}
			else{
                for (int j = 0; j < objects[i].Count; j++)
                {
                    objects[i][j].SetActive(true);
                }
			}
		}
    }
}

using UnityEngine;

/// <summary>
/// Loads the named scene on top of the current one when this component starts.
/// </summary>
public class LoadSceneAdditive : MonoBehaviour {
	/// <summary>
	/// The name of the scene
	/// </summary>
	public string SceneName;

	/// <summary>
	/// If async, the next frame of the scene with be rendered until the scene has been fully loaded in the background
	/// </summary>
	public bool LoadAsync;

	void Awake()
	{
	}
	
	void Start ()
	{
		if (LoadAsync)
		{
			// The async operation is not kept, so nothing here waits for the load or checks
			// whether it has finished.
			Application.LoadLevelAdditiveAsync(SceneName);
		}
		else
		{
			Application.LoadLevelAdditive(SceneName);
		}
	}
}

using UnityEngine;

public class LoadSceneAwake : MonoBehaviour {
	/// <summary>
	/// The name of the scene
	/// </summary>
	public string SceneName;

	/// <summary>
	/// Loads in Awake rather than Start, so the additive load is requested before any Start method
	/// runs.
	/// </summary>
	void Awake()
	{
		Application.LoadLevelAdditive(SceneName);
	}

	void Start()
	{
	}

}

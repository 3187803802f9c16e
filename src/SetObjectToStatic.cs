using UnityEngine;

public class SetObjectToStatic : MonoBehaviour {

    // Use this for initialization
    public void Start()
    {
        // Combine acts on this object's children at startup, and the component then removes itself
        // because it has no further work.
        StaticBatchingUtility.Combine(gameObject);
        Destroy(this);
    }
}

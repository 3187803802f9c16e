/*
 * Plays every UITweener on this GameObject backward when Start runs, and can later re-enable all
 * of them.
 */
using UnityEngine;

public class Playstop : MonoBehaviour
{
    
    // Use this for initialization
    public void Start()
    {
        Reverse();
    }

    public void Reverse()
    {



        if (gameObject != null)
        {

            UITweener[] tweeners = gameObject.GetComponents<UITweener>();
            foreach (UITweener t in tweeners)
            {
                t.PlayReverse();
            }
        }
    }

    public void UnpauseAllTweens()
    {
        if (gameObject != null)
        {
            UITweener[] tweeners = gameObject.GetComponents<UITweener>();
            foreach (UITweener t in tweeners)
            {
                // Only the enabled flag is set; no play direction is chosen here.
                t.enabled=true;
            }
        }
    }
}

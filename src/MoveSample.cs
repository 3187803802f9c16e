/*
 * Slides this object 2 units along x and back forever with iTween.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
        iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
	
}

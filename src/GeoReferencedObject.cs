/*
 * Inspector data: latitude, longitude and height of a placed object.
 */
using UnityEngine;


public class GeoReferencedObject : MonoBehaviour {
	public double Lat;
	public double Lon;
	public double Height;
	public bool MeshContainsAbsoluteCoordinates = false;
}

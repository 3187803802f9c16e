using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class Extensions
{
	/// <summary>
	/// Gets the components on all direct children.
	/// </summary>
	/// <returns>The components in direct children.</returns>
	/// <param name="go">Go.</param>
	/// <param name="includeInactive">If set to <c>true</c> include inactive.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] GetComponentsInDirectChildren<T>(this GameObject go, bool includeInactive = false) where T: Component
	{
		// GetComponentsInChildren includes go itself. The parent test keeps only components one
		// level down.
		return go.GetComponentsInChildren<T>(includeInactive).Where((t) => t.transform.parent == go.transform).ToArray();
	}
	
	/// <summary>
	/// Gets the components in children at specific child level.
	/// </summary>
	/// <returns>The components in children in specific child level.</returns>
	/// <param name="go">Go.</param>
	/// <param name="childLevel">Child level.</param>
	/// <param name="includeInactive">If set to <c>true</c> include inactive.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] GetComponentsInChildrenAtLevel<T>(this GameObject go, int childLevel, bool includeInactive = false) where T: Component
	{
		// Level 0 is direct children. Each pass goes one generation deeper through every child
		// object, so level 2 gives great-grandchildren. Zero or negative levels both give direct
		// children.
		List<Transform> components = go.GetComponentsInDirectChildren<Transform>(includeInactive).ToList();
		for (int i=0; i<childLevel; i++)
		{
			List<Transform> childs = new List<Transform>();
			components.ForEach((item) => {
				childs.AddRange(item.gameObject.GetComponentsInDirectChildren<Transform>(includeInactive));
			});
				
			components = childs;
		}
		
		return components.SelectMany((item) => item.GetComponents<T>()).ToArray();
	}
	
	/// <summary>
	/// Gets the components in children up to specific child level.
	/// </summary>
	/// <returns>The components in children up to specific child level.</returns>
	/// <param name="go">Go.</param>
	/// <param name="childLevel">Child level.</param>
	/// <param name="includeInactive">If set to <c>true</c> include inactive.</param>
	/// <param name="includeSelf">If set to <c>true</c> include self.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] GetComponentsInChildrenUpToLevel<T>(this GameObject go, int childLevel, bool includeInactive = false, bool includeSelf = true) where T: Component
	{
		List<T> components = new List<T>();
		if (includeSelf)
			components.AddRange(go.GetComponents<T>());
			
		// Collects levels 0 through childLevel, each recomputed from go. For example, childLevel 1
		// gives children plus grandchildren.
		components.AddRange(go.GetComponentsInChildrenAtLevel<T>(0, includeInactive));
		for (int i=0; i<childLevel; i++)
		{
			components.AddRange(go.GetComponentsInChildrenAtLevel<T>(i+1, includeInactive));
		}

		return components.ToArray();
	}

	/// <summary>
	/// Reads the segment after the first '_' in the form z&lt;Z&gt;x&lt;X&gt;y&lt;Y&gt;, and
	/// returns (X,Y,Z). For example, "tile_z3x5y7" gives (5,7,3). A missing '_' or any non-integer
	/// part throws.
	/// </summary>
	public static Vector3 GetRegionTMSIndices(this string self)
	{
		Vector3 tmsInd = new Vector3();
		
		var splittedKey = self.Split('_');
		var fullRegionKey = splittedKey[1];

		int xPos = fullRegionKey.IndexOf("x");
		int yPos = fullRegionKey.IndexOf("y");
		int zPos = fullRegionKey.IndexOf("z");

		tmsInd.x = int.Parse(fullRegionKey.Substring(xPos + 1, yPos - xPos - 1));
		tmsInd.y = int.Parse(fullRegionKey.Substring(yPos + 1));
		tmsInd.z = int.Parse(fullRegionKey.Substring(zPos + 1, xPos - zPos - 1));
	
		return tmsInd;
	}
}

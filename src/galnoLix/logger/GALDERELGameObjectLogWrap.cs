/*
 * Log wrapper that also keeps a reference to a registered GameObject.
 */
using UnityEngine;

namespace galnoLix.logger
{
	public class GALDERELGameObjectLogWrap : GALDERELLogWrap
	{
		private GameObject go;

		public void RegisterGoOnUpdate(GameObject gameObject) {
			go = gameObject;
		}
	}
}

/*
 * Keeps one log wrapper per MonoBehaviour type and configures log4net from Resources/log4net.xml
 * in Awake. Types requested before that get an empty wrapper and are queued. AwakeLog4net then
 * gives each queued wrapper a real logger, so the references callers already hold start working.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using galnoLix.logger;

public class GALDERELLog4netLoggerRegistry : MonoBehaviour
{
	/// <summary>
	/// Static, so once any registry has configured, every instance counts as configured.
	/// </summary>
	private static bool initialized = false;
	public string log4netLoggerConfig;
	
	private List<Type> registeredClasses = new List<Type>();
	private Dictionary<Type, GALDERELLogWrap> logInstance = new Dictionary<Type, GALDERELLogWrap>();

	private void Awake() {
		Debug.Log("Awake GALDERELLog4netLogger");
		log4netLoggerConfig = Application.dataPath + "/Resources/log4net.xml";
		AwakeLog4net();
	}

	protected void AwakeLog4net() {
		Debug.Log("loading log4net logger config file in " + log4netLoggerConfig);
		WOIlog4netManager.ConfigureLog4net(log4netLoggerConfig);
		initialized = true;
		if (registeredClasses != null) {
			foreach (Type clazz in registeredClasses)
			{
				GALDERELLogWrap wrap = GetLogger(clazz);
				wrap.SetRealLogger(StartupLoggerFor(clazz));
			}
			registeredClasses = new List<Type>();
		}
	}
	
	private void Start()
	{
	}

	private log4net.ILog StartupLoggerFor(Type type) {
		Debug.Log("Startup Logger for " + type);
		log4net.ILog log = WOIlog4netManager.GetLogger(type);
		log.Info("logger started for " + type + " on " + DateTime.Now);
		return log;
	}

	/// <summary>
	/// Uses the first registry found in the scene and keys by the object's runtime type.
	/// </summary>
	public static GALDERELLogWrap FindAndGetLoggerFor(MonoBehaviour obj) {
		return ((GALDERELLog4netLoggerRegistry)FindObjectOfType(typeof(GALDERELLog4netLoggerRegistry))).GetLogger(obj);
	}

	public GALDERELLogWrap GetLogger(MonoBehaviour obj) {
		return GetLogger(obj.GetType());
	}

	private GALDERELLogWrap GetLogger(Type type) {
		GALDERELLogWrap log;
		// Before configuration, a type's first call stores an empty wrapper and queues the type.
		// TryGetValue below then finds that wrapper.
		if (!initialized && !logInstance.ContainsKey(type)) {
			logInstance[type] = new GALDERELLogWrap();
			RegisterClass(type);
		}
		// After configuration a missing type gets a started logger at once; an existing wrapper is
		// returned unchanged.
		if (!logInstance.TryGetValue(type, out log)) {
			logInstance[type] = new GALDERELLogWrap(StartupLoggerFor(type));
			log = logInstance[type];	
		}
		return log;
	}

	private void RegisterClass(Type type) {
		registeredClasses.Add(type);
	}
}

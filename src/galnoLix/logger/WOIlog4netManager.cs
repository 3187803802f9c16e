/*
 * Configures log4net once from an XML file and hands out loggers by type, configuring from
 * log4net.xml first if nothing has yet.
 */
using UnityEngine;
using log4net;
using log4net.Core;
using log4net.Config;
using System.IO;
using Repo = log4net.Repository.Hierarchy;
using Appender = log4net.Appender;
using System;

namespace galnoLix.logger {
	public class WOIlog4netManager {

		private static bool initialized = false;
		public static string defaultConfigFile = "log4net.xml";

		public static void ConfigureLog4net() {
			ConfigureLog4net(LookUpForConfigFile());
		}

		public static void ConfigureLog4net(string configFileName) {
			FileInfo configFile = new FileInfo(configFileName);
			ConfigureLog4net(configFile);
		}

		public static void ConfigureLog4net(FileInfo configFile) {
			// Only the first configuration counts; later calls with a different file are ignored.
			if (initialized)
				return;

			// ConfigureAndWatch also reloads when the file changes.
			log4net.Config.XmlConfigurator.ConfigureAndWatch(configFile);
			initialized = true;
		}

		private static string LookUpForConfigFile() {
			return defaultConfigFile;
		}

		public static ILog GetLogger(object objToLogFor){
			return GetLogger(objToLogFor.GetType());	
		}

		public static ILog GetLogger(Type classToLogFor){
			// With no earlier configuration, the relative log4net.xml path resolves against the
			// working directory.
			ConfigureLog4net();
			return LogManager.GetLogger(classToLogFor);	
		}
	}
}

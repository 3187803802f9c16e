/*
 * Log4net ILog that forwards every message to a real logger supplied later, so a wrapper can be
 * handed out before log4net is configured. It counts as disabled until SetRealLogger runs. The
 * IsXEnabled properties are plain stored flags, false by default and never read from the real
 * logger.
 */
using log4net;
using log4net.Repository.Hierarchy;
using log4net.Core;
using System;

namespace galnoLix.logger {
	public class GALDERELLogWrap : log4net.Core.ILoggerWrapper, ILog {
		
		private static bool log4netConfigured = false;
		private ILog realLog;
		private bool _disabled = true;
		private bool _debugEnabled;
		private bool _errorEnabled;
		private bool _fatalEnabled;
		private bool _infoEnabled;
		private bool _warnEnabled;

		/// <summary>
		/// Internal constructors let only this assembly create wrappers; the empty one leaves
		/// realLog null and the wrapper disabled.
		/// </summary>
		internal GALDERELLogWrap() {
		}

		internal GALDERELLogWrap(ILog log) : this() {
			SetRealLogger(log);
		}

		/// <summary>
		/// Null until a real logger is set, so ILoggerWrapper users must check.
		/// </summary>
		public ILogger Logger { 
			get {
				if (realLog == null) {
					return null;
				}
				return realLog.Logger;
			}
		}

		public bool IsDisabled() {
			return _disabled;
		}

		/// <summary>
		/// Works on a wrapper that is already handed out, and every holder then logs through the
		/// new logger. Passing null still marks the wrapper enabled.
		/// </summary>
		public void SetRealLogger(ILog log) {
			realLog = log;
			_disabled = false;
		}
		
		/// <summary>
		/// Setting this does not change which messages are written; the real logger's own level
		/// configuration still filters them.
		/// </summary>
		public bool IsDebugEnabled {
			get { return _debugEnabled; }
			set { _debugEnabled = value; }
		}

		public bool IsErrorEnabled {
			get { return _errorEnabled; }
			set { _errorEnabled = value; }
		}

		public bool IsFatalEnabled {
			get { return _fatalEnabled; }
			set { _fatalEnabled = value; }
		}

		public bool IsInfoEnabled {
			get { return _infoEnabled; }
			set { _infoEnabled = value; }
		}
		
		public bool IsWarnEnabled {
			get { return _warnEnabled; }
			set { _warnEnabled = value; }
		}
		
		/// <summary>
		/// Each logging method forwards unchanged to realLog, so SetRealLogger must run first;
		/// check IsDisabled before logging through a registry wrapper that may not be wired yet.
		/// </summary>
		public void Debug (object message)
		{
			realLog.Debug(message);
		}

		public void Debug (object message, Exception exception)
		{
			realLog.Debug(message, exception);
		}

		public void DebugFormat (string format, object arg0)
		{
			realLog.DebugFormat(format, arg0);
		}

		public void DebugFormat (string format, params object[] args)
		{
			realLog.DebugFormat(format, args);
		}

		public void DebugFormat (IFormatProvider provider, string format, params object[] args)
		{
			realLog.DebugFormat(provider, format, args);
		}

		public void DebugFormat (string format, object arg0, object arg1)
		{
			realLog.DebugFormat(format, arg0, arg1);
		}

		public void DebugFormat (string format, object arg0, object arg1, object arg2)
		{
			realLog.DebugFormat(format, arg0, arg1, arg2);
		}

		/// <summary>
		/// Error overloads keep the same argument shapes as ILog, including the exception and
		/// format-provider forms.
		/// </summary>
		public void Error (object message)
		{
			realLog.Error(message);
		}

		public void Error (object message, Exception exception)
		{
			realLog.Error(message, exception);
		}

		public void ErrorFormat (string format, object arg0)
		{
			realLog.ErrorFormat(format, arg0);
		}

		public void ErrorFormat (string format, params object[] args)
		{
			realLog.ErrorFormat(format, args);
		}

		public void ErrorFormat (IFormatProvider provider, string format, params object[] args)
		{
			realLog.ErrorFormat(provider, format, args);
		}

		public void ErrorFormat (string format, object arg0, object arg1)
		{
			realLog.ErrorFormat(format, arg0, arg1);
		}

		public void ErrorFormat (string format, object arg0, object arg1, object arg2)
		{
			realLog.ErrorFormat(format, arg0, arg1, arg2);
		}

		/// <summary>
		/// Fatal overloads follow the same forwarding rule and need a real logger set.
		/// </summary>
		public void Fatal (object message)
		{
			realLog.Fatal(message);
		}

		public void Fatal (object message, Exception exception)
		{
			realLog.Fatal(message, exception);
		}

		public void FatalFormat (string format, object arg0)
		{
			realLog.FatalFormat(format, arg0);
		}

		public void FatalFormat (string format, params object[] args)
		{
			realLog.FatalFormat(format, args);
		}

		public void FatalFormat (IFormatProvider provider, string format, params object[] args)
		{
			realLog.FatalFormat(provider, format, args);
		}

		public void FatalFormat (string format, object arg0, object arg1)
		{
			realLog.FatalFormat(format, arg0, arg1);
		}

		public void FatalFormat (string format, object arg0, object arg1, object arg2)
		{
			realLog.FatalFormat(format, arg0, arg1, arg2);
		}

		/// <summary>
		/// Info overloads forward as they are; the real logger's level decides output, not
		/// IsInfoEnabled.
		/// </summary>
		public void Info (object message)
		{
			realLog.Info(message);
		}

		public void Info (object message, Exception exception)
		{
			realLog.Info(message, exception);
		}

		public void InfoFormat (string format, object arg0)
		{
			realLog.InfoFormat(format, arg0);
		}

		public void InfoFormat (string format, params object[] args)
		{
			realLog.InfoFormat(format, args);
		}

		public void InfoFormat (IFormatProvider provider, string format, params object[] args)
		{
			realLog.InfoFormat(provider, format, args);
		}

		public void InfoFormat (string format, object arg0, object arg1)
		{
			realLog.InfoFormat(format, arg0, arg1);
		}

		public void InfoFormat (string format, object arg0, object arg1, object arg2)
		{
			realLog.InfoFormat(format, arg0, arg1, arg2);
		}

		/// <summary>
		/// Warn overloads forward directly to the real logger like the others.
		/// </summary>
		public void Warn (object message)
		{
			realLog.Warn(message);
		}

		public void Warn (object message, Exception exception)
		{
			realLog.Warn(message, exception);
		}

		public void WarnFormat (string format, object arg0)
		{
			realLog.WarnFormat(format, arg0);
		}

		public void WarnFormat (string format, params object[] args)
		{
			realLog.WarnFormat(format, args);
		}

		public void WarnFormat (IFormatProvider provider, string format, params object[] args)
		{
			realLog.WarnFormat(provider, format, args);
		}

		public void WarnFormat (string format, object arg0, object arg1)
		{
			realLog.WarnFormat(format, arg0, arg1);
		}

		/// <summary>
		/// The three-argument form goes straight to the real logger's matching overload rather than
		/// through the params array form.
		/// </summary>
		public void WarnFormat (string format, object arg0, object arg1, object arg2)
		{
			realLog.WarnFormat(format, arg0, arg1, arg2);
		}
	}
}

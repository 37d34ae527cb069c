using System;
using System.Collections.Specialized;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.core
{
	/// <summary>
	/// The engine program: its settings come from engineSettings.jsd in the current folder.
	/// </summary>
	public class Engine
	{
		public const string Version = "2.06";
		private const string ENGINE_PORT_KEY = "ENGINE_PORT";
		private const string ADMIN_PASSWORD_KEY = "ADMIN_PASSWORD";
		private const string INSTANCE_KEY = "INSTANCE";

		private static string setting(string key, string defaultValue)
		{
			NameValueCollection settings = UtilityMethods.loadProperties(Paths.ENGINE_SETTINGS_FILEPATH);
			return settings == null || settings[key] == null ? defaultValue : settings[key].Trim();
		}

		/// <summary>The loopback port of the engine's control server.</summary>
		public static int EnginePort
		{
			get { return Convert.ToInt32(setting(ENGINE_PORT_KEY, "7711")); }
		}

		/// <summary>The admin password as stored; empty means that messages are not checked.</summary>
		public static string EncryptedAdminPassword
		{
			get { return setting(ADMIN_PASSWORD_KEY, ""); }
		}

		/// <summary>The number of this engine among the engines of one machine.</summary>
		public static int Instance
		{
			get { return Convert.ToInt32(setting(INSTANCE_KEY, "1")); }
		}
	}
}

/*
 * Sends a task's notice only when the notify settings give the task a profile. The host, port,
 * SSL, login and proxy settings come from that profile's keys in the server settings:
 * profile_host, profile_port and so on. The outcome goes to both the output and the activity log,
 * and both settings files are read again on each call.
 */
using System;
using System.Collections.Specialized;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.mods.email
{
	/// <summary>
	/// Sends a notice after a task's manual run. The notify settings name, per task title, the
	/// e-mail server profile to send with and the addresses: title_profile, title_from, title_to.
	/// </summary>
	public class EmailNotifyCode
	{
		public static void emailNotify(string taskType, string taskTitle, int exitCode)
		{
			NameValueCollection notify = UtilityMethods.loadProperties(Paths.EMAIL_NOTIFY_PROFILES_FILEPATH);
			string profile = notify == null ? null : notify[taskTitle + "_profile"];
			// A missing notify file, a missing key and an empty value all mean no notice is sent.
			if (profile == null || profile.Length == 0)
			{
				return;
			}
			NameValueCollection server = UtilityMethods.loadProperties(Paths.EMAIL_SERVER_PROFILES_FILEPATH);
			string subject = Messages.getString(taskType) + " - " + taskTitle + " - Exit Code = " + exitCode;
			SendEmail email = new SendEmail(server[profile + "_host"], notify[taskTitle + "_from"], notify[taskTitle + "_to"], subject, subject + Environment.NewLine + "Run ended: " + DateTime.Now);
			email.port = number(server[profile + "_port"], 25);
			// These flags match TRUE in any case, and a missing key counts as false.
			email.useSSL = "TRUE".Equals((server[profile + "_useSSL"] ?? "").ToUpper());
			email.sslPort = number(server[profile + "_sslport"], 465);
			email.authentication = "TRUE".Equals((server[profile + "_authenticateType"] ?? "").ToUpper());
			email.username = server[profile + "_username"] ?? "";
			email.password = PasswordEncDec.decodePassword(server[profile + "_password"] ?? "");
			email.proxy = server[profile + "_proxytype"] ?? "";
			// Send reports failure by returning false, and its reason in FAIL_MESSAGE goes into
			// the log line.
			string result = email.Send() ? "E-mail notification sent for: " + taskTitle : "E-mail notification failed for: " + taskTitle + " : " + email.FAIL_MESSAGE;
			Log.log(Log.outputLogFileInfo, result);
			Log.log(Log.activityLogFileInfo, result);
		}

		private static int number(string value, int defaultValue)
		{
			// A blank or missing value gives the default, so a missing _port gives 25. Other text
			// goes through Convert.ToInt32, which throws when it is not a number.
			return value == null || value.Trim().Length == 0 ? defaultValue : Convert.ToInt32(value);
		}
	}
}

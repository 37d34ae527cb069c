using System;
using System.Globalization;
using System.IO;
using System.Collections.Specialized;
using System.Management;
using System.DirectoryServices;
using System.Web;

using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;

namespace com.fennovan.engine.utils
{
	public class Registration
	{
		private const System.String autostarCode = "QXC8R-RQADR";
		private const System.String ftpstarCode = "QXA7J-EAD8J";
		private const System.String emailstarCode = "QER9P-FGR8K";
		private const System.String baseCode = "RTH4U"; //basic version
		private const System.String professionalCode = "GTK2K"; //professional version
		private static System.String POST_DATE_KEY = "POSTED";
		private static System.String USAGE_KEY = "USAGE";
		private static System.String INSTALLED_KEY = "INSTALLED";
		private static System.String INSTALL_POST_ATTEMPTS_KEY = "COUNT";
		private static System.String REGISTERED_KEY = "REGISTERED";
		private static System.String registrationKey;
		private static System.String REGISTRATION_KEY_KEY = "REGISTRATION_KEY";
		//stores the user's registration key.
		private static System.String INSTALL_DATE_KEY = "ID";
		//keep track of install date in this key
		private static int trialPeriod = 30; //default is 30 days
		/// <summary>
		/// A warning period of 21 days in a 30-day trial means warnings appear during the last 9
		/// days.
		/// </summary>
		private static int warningPeriod = 21; //default is 9 days before evaluation, hence 21
		private static System.String expirySettingsFile;
		//stores the installation data in this file.
		private static DateTime installDate;
		private static DateTime expireDate;
		private static DateTime warningDate;
		public virtual bool TheStoredRegistrationKeyValid
		{
			get
			{
				try
				{
					// registrationKey is a static cache shared by all instances, so it is loaded
					// only once unless the setter or StoredRegistrationKey refreshes it.
					if (registrationKey == null)
					{
						registrationKey = StoredRegistrationKey; //get the reg key
					}
					return isValid(Programs.Program, registrationKey);
				}
				catch (System.Exception ex)
				{
					Log.debug(ex);
					return false;
				}
			}
			
		}
		public virtual System.String EditionCode
		{
			get
			{
				System.String edCode = baseCode;
				if (Programs.Edition.Equals("Professional"))
					edCode = professionalCode;
				if (!Programs.Edition.Equals("Automation Star"))
					edCode = baseCode;
				
				return edCode;
			}
		}
		public static System.String StoredRegistrationKey
		{
			get
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				// A missing entry becomes an empty string, so callers never get null and the cache
				// counts as loaded.
				registrationKey = settings[REGISTRATION_KEY_KEY] == null?"":settings[REGISTRATION_KEY_KEY];
				return registrationKey;
			}
			
		}
		public static System.String RegistrationKey
		{
			get
			{
				if (registrationKey == null)
				{
					registrationKey = StoredRegistrationKey;
				}
				return registrationKey;
			}
			
			set
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				settings[REGISTRATION_KEY_KEY] = value;
				UtilityMethods.saveProperties(settings, "userSettings.jsd", propFileHeader);
				// The cache is refreshed after saving so the next validity check sees the new key.
				registrationKey = value; //update the local copy.
			}
			
		}
		public static System.DateTime ExpireDate
		{
			get
			{
				return expireDate;
			}
			
		}
		public static System.DateTime InstallDate
		{
			get
			{
				return installDate;
			}
			
		}
		public static System.Boolean Installed
		{
			get
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				System.String installString = settings[INSTALLED_KEY] == null?"false":settings[INSTALLED_KEY];
				// The comparison ignores case, so the "True" written by bool.ToString reads back
				// as true. A missing entry or any other text reads as false.
				System.Boolean installed = installString.ToUpper().Equals("TRUE");
				
				return installed;
			}
			
			set
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				settings[INSTALLED_KEY] = value.ToString();
				UtilityMethods.saveProperties(settings, "userSettings.jsd", propFileHeader);
			}
			
		}
		public static System.Boolean Usage
		{
			get
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				System.String usgStr = settings[USAGE_KEY] == null?"false":settings[USAGE_KEY];
				System.Boolean usage = usgStr.ToUpper().Equals("TRUE");
				
				return usage;
			}
			
			set
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				settings[USAGE_KEY] = value.ToString();
				UtilityMethods.saveProperties(settings, "userSettings.jsd", propFileHeader);
			}
			
		}
		public static System.Boolean Registered
		{
			get
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				System.String regStr = settings[REGISTERED_KEY] == null?"false":settings[REGISTERED_KEY];
				System.Boolean registered = regStr.ToUpper().Equals("TRUE");
				
				return registered;
			}
			
			set
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				settings[REGISTERED_KEY] = value.ToString();
				UtilityMethods.saveProperties(settings, "userSettings.jsd", propFileHeader);
			}
			
		}
		
		/// <summary> return the date that the user's install was last posted as PostData.
		/// saves the posted date
		/// </summary>
		public static System.String PostDate
		{
			get
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				if (settings[POST_DATE_KEY] != null)
					return settings[POST_DATE_KEY];
				
				return "";
			}
			
			set
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				settings[POST_DATE_KEY] = value;
				UtilityMethods.saveProperties(settings, "userSettings.jsd", propFileHeader);
			}
			
		}
		private static int InstallPostAttempts
		{
			get
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				// A missing or unparsable count is treated as 0.
				System.String strCount = settings[INSTALL_POST_ATTEMPTS_KEY] == null?"0":settings[INSTALL_POST_ATTEMPTS_KEY];
				int count;
				try
				{
					count = System.Int32.Parse(strCount);
				}
				catch (System.Exception)
				{
					count = 0;
				}
				
				return count;
			}
			
			set
			{
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties("userSettings.jsd");
				settings[INSTALL_POST_ATTEMPTS_KEY] = System.Convert.ToString(value);
				UtilityMethods.saveProperties(settings, "userSettings.jsd", propFileHeader);
			}
			
		}
		public virtual System.String CurrentVersionCode
		{
			get
			{
				return currentVersionCode;
			}
			
		}
		private static System.String propFileHeader = "USER_SETTINGS";
		static Registration()
		{
			// If userprofile is unset, the null concatenates as empty and the path becomes
			// relative to the working directory.
			System.String userRoamingPath = System.Environment.GetEnvironmentVariable("userprofile");
			char c = System.IO.Path.DirectorySeparatorChar;
			// The file name ends with the first three characters of Programs.Program. A shorter
			// name throws here and fails the type initializer.
			expirySettingsFile = userRoamingPath + c + ".userNetIni1" + Programs.Program.Substring(0, (3) - (0));
		}
		
		private System.String currentVersionCode = "GBBG6";
		public Registration()
		{
			// Each construction re-reads the expiry file and overwrites the shared static dates
			// and key.
			readExpirySettings();
			registrationKey = StoredRegistrationKey;
		}
		
		/// <summary> Determines whether the program should run or not. Depends on the presence and validity of a registration key,
		/// and whether the install period (current date - install date) is still within the allowed trial period. If trial period
		/// expires, by default, the user will no longer be allowed to use the software.
		/// </summary>
		public virtual System.Boolean runPermit()
		{
			try
			{
				if (TheStoredRegistrationKeyValid)
				{
					return true;
				}
				DateTime currDate = System.DateTime.Now;
				// The trial ends strictly after expireDate; at exactly expireDate the program
				// still runs.
				if (currDate.CompareTo(expireDate) > 0)
					return false;
				
				return true;
			}
			catch (System.Exception anyexception)
			{
				Log.debug(anyexception);
				// Any error while checking permits the program to run.
				return true;
			}
		}
		
		/// <summary> Checks whether a registration key supplied by the user is valid, and if so,
		/// saves it to the properties file as the user's registration key.
		/// </summary>
		public virtual System.Boolean isThisKeyEnteredByUserValid(System.String program, System.String keyEntered)
		{
			System.Boolean isValid = false;
			try
			{
				if (this.isValid(program, keyEntered))
				{
					RegistrationKey = keyEntered;
					isValid = true;
				}
			}
			catch (System.Exception e)
			{
				Log.debug(e);
			}
			return isValid;
		}
		
		/// <summary> Checks whether key is valid</summary>
		private System.Boolean isValid(System.String program, System.String key)
		{
			System.Boolean isValid = false;
			try
			{
				// Backup Star accepts any key, including an empty one.
				if (program.Equals("Backup Star"))
				{
					return true;
				}
				else
				{
					System.String progCode = getProgramCode(program);
					System.String edCode = this.EditionCode;
					// Each code only has to appear somewhere in the key, in any order. A null key
					// throws, is logged, and counts as invalid.
					if (key.IndexOf((System.String) currentVersionCode) > - 1 && key.IndexOf((System.String) progCode) > - 1 && key.IndexOf((System.String) edCode) > - 1)
					{
						isValid = true;
					}
				}
			}
			
			catch (System.Exception anyexception)
			{
				Log.debug(anyexception);
			}
			return isValid;
		}
		/// <summary> return a program specific code. used in parts of registration key.
		/// </summary>
		/// <param name="program">name of program
		/// </param>
		public virtual System.String getProgramCode(System.String program)
		{
			// Any program other than Ftp Star and Email Star, including an unknown name, gets this
			// code.
			System.String code = autostarCode; //default is automation star code
			if (program.Equals("Ftp Star"))
				code = ftpstarCode;
			if (program.Equals("Email Star"))
				code = emailstarCode;
			return code;
		}
		private void  readExpirySettings()
		{
			try
			{
				System.IO.FileInfo file = new System.IO.FileInfo(expirySettingsFile);
				// setExpirySettings runs here only when the file is missing and its creation
				// reports success. Otherwise the file is read below.
				if ((!System.IO.File.Exists(file.FullName)) && SupportClass1.FileSupport.CreateNewFile(file))
				{
					//The file does not exist, so install date doesn't exist either.
					setExpirySettings();
				}
				else
				{
					System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties(expirySettingsFile);
					System.String installDateStr = settings.Get(INSTALL_DATE_KEY);
					if (installDateStr == null)
					{
						setExpirySettings();
					}
					else
					{
						// Parsing uses the current culture, matching the ToString at the write
						// below. If the stored text can't be parsed, the catch below restarts the
						// trial from now.
						installDate = System.DateTime.Parse(installDateStr);
						// For example, an install on 1 March expires on 31 March, and warnings
						// start after 22 March.
						expireDate = installDate.AddDays((double) trialPeriod);
						warningDate = installDate.AddDays((double) warningPeriod);
					}
				}
			}
			catch (System.Exception anyexception)
			{
				setExpirySettings();
				Log.debug(anyexception);
			}
		}
		
		private void  setExpirySettings()
		{
			try
			{
				// Calling this always resets the install date to now, which restarts the trial
				// period.
				installDate = System.DateTime.Now;
				expireDate = installDate.AddDays((double) trialPeriod);
				warningDate = installDate.AddDays((double) warningPeriod);
				System.IO.FileInfo file = new System.IO.FileInfo(expirySettingsFile);
				System.IO.FileStream tempFile;
				if ((!System.IO.File.Exists(file.FullName)))
				{
					tempFile = file.Create();
					tempFile.Close();
				}
				
				System.Collections.Specialized.NameValueCollection settings = UtilityMethods.loadProperties(expirySettingsFile);
				// This is written in the current culture's format and must stay parseable by
				// DateTime.Parse in readExpirySettings.
				System.String installDateStr = installDate.ToString();
				settings.Set(INSTALL_DATE_KEY, installDateStr);
				UtilityMethods.saveProperties(settings, expirySettingsFile, "");
			}
			catch (System.Exception e)
			{
				Log.debug(e);
			}
		}
		
		/// <summary> Used to warn the user that trial period is about to expire</summary>
		public virtual System.Boolean expireWarning()
		{
			try
			{
				if (TheStoredRegistrationKeyValid)
				{
					return false;
				}
				if ((!TheStoredRegistrationKeyValid)) //only warn for non registered software.
				{
					DateTime currDate = System.DateTime.Now;
					if (currDate.CompareTo(warningDate) > 0)
						return true;
				}
				
				return false;
			}
			catch (System.Exception anyexception)
			{
				Log.debug(anyexception);
				return false;
			}
		}
		
		/// <summary> Post data to website, including collecting the user's registration key</summary>
		public virtual void  postData()
		{
			try
			{
				
				// Besides checking, this writes the stored key back to userSettings.jsd whenever
				// it is valid.
				System.Boolean userReg = this.isThisKeyEnteredByUserValid(Programs.Program, RegistrationKey);
				int count = InstallPostAttempts;
				// Install info is posted at most three times. The counter is saved before posting,
				// and postInformation swallows its own errors, so a failed post still uses up an
				// attempt.
				if ((!Installed) && count < 3)
				{
					InstallPostAttempts = count + 1;
					postInformation(RegisterToWebsite.INSTALL);
				}
				
				System.String regKey = RegistrationKey; //get from properties (it is set to the registration key by the function above)

				// This check runs after the install post above, so a key containing "200" or "201"
				// still counts install attempts but never sends register or usage posts.
				if (regKey.IndexOf((System.String) "200") > - 1 || regKey.IndexOf((System.String) "201") > - 1)
				{
					//if 200 or 201 return. which is to say no more posting of data happens.
					return ;
				}
				if (userReg && (!Registered))
				{
					postInformation(RegisterToWebsite.REGISTER);
				}
				
				if (userReg)
				{
					//check if another usage has to be posted?
					SupportClass1.GetDateTimeFormatInstance(1, 0, new CultureInfo("en-US"));
					
					// When no post date is stored, the first call only records the current time
					// and returns without posting usage.
					if (PostDate.Equals(""))
					{
						PostDate = System.DateTime.Now.ToString();
						return ;
					}
					DateTime postedDate = System.DateTime.Parse(PostDate);
					postedDate.AddDays(60.0);
					if (postedDate.CompareTo(System.DateTime.Now) > 0)
					{
						postInformation(RegisterToWebsite.USAGE);
					}
				}
			}
			catch (System.Exception e)
			{
				Log.debug(e);
			}
		}
		
		/// <summary> posts one of two types of information to the website
		/// the types are Install and Register and are defined in otherPrograms.ip
		/// </summary>
		public virtual void  postInformation(System.String mode)
		{
			try
			{
				// Backup Star posts only install information; all other modes are dropped.
				if ((Programs.Program.Equals("Backup Star")) && (!mode.Equals(RegisterToWebsite.INSTALL)))
				{
					//backup star needs only to post its install info. nothing more.
					return ;
				}
				RegisterToWebsite informationPost = new RegisterToWebsite(mode);
				informationPost.Run();
			}
			catch (System.Exception ex)
			{
				Log.debug(ex);
			}
		}
	}
}

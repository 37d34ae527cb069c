/*
 * Sends a registration, usage or install report for the program as an HTTP GET and, when the
 * request succeeds, updates the Registration state for that mode and appends the collected data
 * line to an installs.jsd file in both the settings folder and the user's profile folder. Every
 * exception is caught and only logged, so Run never throws.
 */
using System;
using System.Globalization;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;


namespace com.fennovan.engine.utils
{
	
	public class RegisterToWebsite
	{
		public static string REGISTER = "register";
		public static string USAGE = "usage";
		public static string INSTALL = "install";
		
		
		public RegisterToWebsite(string mode)
		{
			this.mode = mode;
		}
		
		public void  Run()
		{
			try
			{
				CollectData collectData = new CollectData();
				System.String registrationURL = collectData.GetParameterString(collectData.GET, "***", "***", mode, Programs.ProgramDisplayString, Engine.Version, Registration.RegistrationKey, "-");
				// A null URL means no report is sent and nothing is recorded.
				if (registrationURL == null)
				{
					return ;
				}
				PostData postData = new PostData();
				int code = postData.GetMethod(registrationURL);
				
				// Only a return code of 0 updates state and files; a mode other than the three
				// constants changes no flags but still appends the line to both files.
				if (code == 0)
				{
					System.DateTime now = System.DateTime.Now;
					System.Globalization.DateTimeFormatInfo formatter;
					// The timestamp stored as PostDate is formatted with the en-US culture,
					// independent of the machine's locale.
					formatter = SupportClass1.GetDateTimeFormatInstance(1, 0, new System.Globalization.CultureInfo("en-US"));
					if (mode.Equals(REGISTER))
					{
						Registration.Registered = true;
						Registration.PostDate = SupportClass1.FormatDateTime(formatter, now);
					}
					else if (mode.Equals(USAGE))
					{
						Registration.PostDate = SupportClass1.FormatDateTime(formatter, now);
					}
					else if (mode.Equals(INSTALL))
					{
						Registration.Installed = true;
					}
					System.String s = collectData.dataLine;
					
					// store in settings dir
					System.String filename = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "installs.jsd";
					System.IO.FileInfo fileInfo;
					fileInfo = new System.IO.FileInfo(filename);
					if (!System.IO.File.Exists((System.IO.Path.GetFullPath(fileInfo.FullName))))
					{
						SupportClass1.FileSupport.CreateNewFile(fileInfo);
					}
					// The writer opens in append mode, so each successful run adds one line to the
					// file.
					System.IO.StreamWriter os = new System.IO.StreamWriter(filename, true, System.Text.Encoding.Default);
					os.Write(s);
					os.WriteLine();
					os.Close();
					
					// store in user dir
					System.String userFilename = System.Environment.GetEnvironmentVariable("userprofile") + System.IO.Path.DirectorySeparatorChar + "installs.jsd";
					fileInfo = new System.IO.FileInfo(userFilename);
					if (!System.IO.File.Exists((System.IO.Path.GetFullPath(fileInfo.FullName))))
					{
						SupportClass1.FileSupport.CreateNewFile(fileInfo);
					}
					os = new System.IO.StreamWriter(userFilename, true, System.Text.Encoding.Default);
					os.Write(s);
					os.WriteLine();
					os.Close();
				}
			}
			catch (System.Exception e)
			{
				Log.debug(e);
			}
		}
		internal System.String mode;
	}
}

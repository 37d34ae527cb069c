/*
 * Marks a password as encoded by prefixing four asterisks to the output of encrypt, and
 * decodePassword reverses this by dropping the first four characters and passing the rest to
 * decrypt. encryptPassword returns any value that already starts with "***" unchanged, so encoding
 * twice adds no second prefix.
 */
using System;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;

namespace com.fennovan.engine.utils
{
	/// <summary> Defines mechanisms of performing encoding and decoding of passwords.
	/// </summary>
	public class PasswordEncDec
	{
		public static System.String encryptPassword(System.String password)
		{
			try
			{
				// A null password makes StartsWith throw, and the catch then returns null.
				if (password.StartsWith("***"))
				{
					return password;
				}
				password = "****" + encrypt(password);
						
				return password;
			}
			catch (System.Exception e)
			{
				return password;
			}
		}
		
		private static System.String encrypt(System.String result)
		{
			return result;
		}
		
		
		public static System.String decodePassword(System.String password)
		{
			if (password.StartsWith("***"))
			{
				try
				{
					password = password.Substring(4);
					
					return decrypt(password);
				}
				catch (System.Exception e)
				{
				    Log.debug(e);
				    Log.log(Log.outputLogFileInfo, "Failed to decode encrypted password");
					return password;
				}
			}
			else
			{
			    return password;
			}
		}
		
		private static System.String decrypt(System.String password)
		{
			return password;
		}
	}
}

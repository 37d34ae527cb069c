/*
 * Decides whether a file name passes a filter string by using the filter as a .NET regular
 * expression; any error gives false, so a bad filter rejects every name instead of throwing.
 */
using System;
using System.Text.RegularExpressions;
using com.fennovan.engine.mods.log;
namespace com.fennovan.engine.utils
{
	public class FilenameFilter
	{
		
		// REGEXF[IND]=
		private static System.String regexFind = "REGEXF=";
		// REGEXM[ATCH]=
		private static System.String regexMatch = "REGEXM=";
		//find
		private static System.String find = "FIND";
		//match
		private static System.String match = "MATCH";
		
		
		/// <summary>
		/// A "REGEXF=" or "REGEXM=" prefix is stripped and chooses the mode; with no prefix the
		/// whole filter is a find pattern, so "log" accepts "catalog.txt". A null filter throws
		/// here and ends as false.
		/// </summary>
		public static bool  accept(System.String filename, System.String filter)
		{
			try
			{
				if (filter.StartsWith(regexFind))
				{
					return processRegex(filename, filter.Substring(regexFind.Length), find);
				}
				else if (filter.StartsWith(regexMatch))
				{
					return processRegex(filename, filter.Substring(regexMatch.Length), match);
				}
				else
				{
					return processRegex(filename, filter, find);
				}
			}
			catch (System.Exception e)
			{
				Log.debug(e);
				return false;
			}
		}
		
		private static bool  processRegex(System.String filename, System.String filter, System.String mode)
		{
			try
			{
				// An invalid pattern throws here and is logged to the output log before false is
				// returned.
				Regex pattern = new Regex(filter);
				if (mode.Equals(find))
				{
					return pattern.IsMatch(filename);
				}
				else if (mode.Equals(match))
				{
					return false;
				}
				else
				{
					return false;
				}
			}
			catch (System.Exception fault)
			{
				Log.log(Log.outputLogFileInfo, "Error in the regular expression: " + fault.Message);
				Log.debug(fault);
				return false;
			}
		}
	}
}

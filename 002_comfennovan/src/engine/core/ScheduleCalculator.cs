using System;
using System.Collections.Specialized;

namespace com.fennovan.engine.core
{
	/// <summary>
	/// The heart of schedule computation. Has all the logic to calculate the next
	/// run time for a given schedule.
	/// </summary>
	public class ScheduleCalculator
	{
		private DateTime currentCal;
		private DateTime startCal;				// schedule start date
		private DateTime nextYearCal;
		private DateTime nextRunCal;
		private int startMinute;				// schedule start minute
		private String taskTitle;				// schedule title - used for logging

		/// <summary>
		/// Constructor - takes no parameters.
		/// </summary>
		public ScheduleCalculator()
		{
			return ;
		}

		/// <summary>
		/// The next run of the schedule file of that title.
		/// </summary>
		public DateTime getNextRun(String scheduleTitle)
		{
			try
			{
				return getNextRun(com.fennovan.engine.utils.UtilityMethods.loadProperties(ReadData.getScheduleFilepath(scheduleTitle)));
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
				return new DateTime();
			}
		}
		/// <summary>
		/// Method takes the schedule properties and starts the calculation of the next run time.
		/// </summary>
		public DateTime getNextRun(NameValueCollection props)
		{
			try
			{
				// Each missing key falls back to a default, so a partial schedule still computes.
				// A value that is present but not numeric throws, and the catch returns a default
				// DateTime.
				int freq = Int32.Parse((props["Schedule.FREQUENCY"] == null ? "1" : props["Schedule.FREQUENCY"]));
				int period = Int32.Parse((props["Schedule.PERIOD"] == null ? "3" : props["Schedule.PERIOD"]));
				int hour = Int32.Parse((props["Schedule.HOUR"] == null ? "1" : props["Schedule.HOUR"]));
				// The minute is stored on the instance, so a calculator shared between calls keeps
				// the last minute it read.
				startMinute = Int32.Parse((props["Schedule.MINUTE"] == null ? "0" : props["Schedule.MINUTE"]));
				String runHours = props["Schedule.RUN_HOURS"] == null ? "0,1,2,3," : props["Schedule.RUN_HOURS"];
				String runDays = props["Schedule.RUN_DAYS"] == null ? "1,2,3,4,5,6,7" : props["Schedule.RUN_DAYS"];
				String runMonths = props["Schedule.RUN_MONTHS"] == null ? "0,1,2,3,4,5,6,7,8,9" : props["Schedule.RUN_MONTHS"];
				String runDates = props["Schedule.RUN_DATES"] == null ? "1" : props["Schedule.RUN_DATES"];
				String runWeeks = props["Schedule.RUN_WEEKS"] == null ? "1,2,3,4,5" : props["Schedule.RUN_WEEKS"];
				// An empty week-of-year pattern is accepted for every week by
				// runWeeksOfYearSatisfied.
				String runWeeksOfYear = props["Schedule.RUN_WEEKS_OF_YEAR"] == null ? "" : props["Schedule.RUN_WEEKS_OF_YEAR"];
				String startDate = props["Schedule.START_DATE"] == null ? "" : props["Schedule.START_DATE"];
				// The title is used only in log messages and is null when the key is absent.
				taskTitle = props.Get("TASK_TITLE");
				return getNextRun(freq, period, hour, startMinute, runHours, runDays, runMonths, runDates, runWeeks, runWeeksOfYear, startDate);
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
				return new DateTime();
			}
		}

		/// <summary>
		/// Method sets the fields from the parameters provided and invokes the
		/// appropriate method to calculate the next run time.
		/// </summary>
		public virtual DateTime getNextRun(int frequency, int period, int runHour, int runMinute, String runHours, String runDays, String runMonths, String runDates, String runWeeks, String runWeeksOfYear, String startDate)
		{
			try
			{
				currentCal = DateTime.Now;
				startCal = new DateTime();
				nextRunCal = new DateTime();
				nextYearCal = currentCal.AddYears(1);
				int year = currentCal.Year;
				int month = currentCal.Month;
				int date = currentCal.Day;
				int minute = runMinute;
				int hour = runHour;
				// With an empty start date, startCal keeps the default value set above, so it does
				// not hold back the search.
				if (startDate.Length > 0)
				{
					startCal = DateTime.Parse(startDate, com.fennovan.engine.core.Schedule.SCHEDULE_CALCULATION_DATE_FORMAT);
				}
				if (period == 3 || period == 4 || period == 5)
				{
					nextRunCal = new DateTime(year, month, date, hour, minute, 0);
				}
				if (period == 2)
				{
					nextRunCal = new DateTime(year, month, date, hour, minute, 0);
				}
				if (period == 1)
				{
					if (frequency == 1 || frequency == 2 || frequency == 3 || frequency == 4 || frequency == 5 || frequency == 6 || frequency == 10 || frequency == 12 || frequency == 15 || frequency == 20 || frequency == 30)
					{
						nextRunCal = new DateTime(year, month, date, hour, minute, 0);
					}
				}
				// Every non-zero period is assigned the same value here, so the period-specific
				// assignments above do not change the result.
				if (period != 0)
				{
					nextRunCal = new DateTime(year, month, date, hour, minute, 0);
				}
				// Periods 0, 1 and 2 pass field codes 13, 12 and 10 to defaultData. Periods 3 and
				// 4 share dayData, and 5 uses monthData. Any other period reaches none of them.
				if (period == 0)
				{
					defaultData(runHours, runDays, runWeeks, runWeeksOfYear, 13, frequency);
				}
				if (period == 1)
				{
					defaultData(runHours, runDays, runWeeks, runWeeksOfYear, 12, frequency);
				}
				if (period == 2)
				{
					defaultData(runHours, runDays, runWeeks, runWeeksOfYear, 10, frequency);
				}
				if (period == 3 || period == 4)
				{
					dayData(runDays, runWeeks, runWeeksOfYear, frequency);
				}
				if (period == 5)
				{
					monthData(runDates, runMonths, frequency);
				}
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
			}
			// Exceptions are logged and swallowed, so the caller gets whatever nextRunCal held
			// when the failure happened. A search that finds no run ends at or after a year on.
			return nextRunCal;
		}

		/// <summary>
		/// Periods 0-2: the first time after now, and not before the start date, on the grid of
		/// frequency seconds (field 13), minutes (12) or hours (10) through nextRunCal that falls in
		/// the run hours, run days, run weeks and weeks of the year.
		/// </summary>
		internal virtual void  defaultData(String runHours, String runDays, String runWeeks, String runWeeksOfYear, int field, int frequency)
		{
			try
			{
				TimeSpan step = field == 13 ? TimeSpan.FromSeconds(frequency) : field == 12 ? TimeSpan.FromMinutes(frequency) : TimeSpan.FromHours(frequency);
				DateTime gridStart = nextRunCal;
				nextRunCal = startCal.CompareTo(currentCal) > 0 ? onGrid(gridStart, step, startCal) : onGrid(gridStart, step, currentCal.AddTicks(1));
				while (nextRunCal.CompareTo(nextYearCal) < 0)
				{
					if (!runHourSatisfied(nextRunCal.Hour, runHours))
					{
						nextRunCal = onGrid(gridStart, step, nextRunCal.Date.AddHours(nextRunCal.Hour + 1));
					}
					else if (!daySatisfied(runDays, runWeeks, runWeeksOfYear))
					{
						nextRunCal = onGrid(gridStart, step, nextRunCal.Date.AddDays(1));
					}
					else
					{
						return;
					}
				}
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
			}
		}

		/// <summary>
		/// The first time at or after from on the grid of step through gridStart.
		/// </summary>
		private static DateTime onGrid(DateTime gridStart, TimeSpan step, DateTime from)
		{
			long steps = (from.Ticks - gridStart.Ticks) / step.Ticks;
			DateTime time = gridStart.AddTicks(steps * step.Ticks);
			return time.CompareTo(from) < 0 ? time.Add(step) : time;
		}

		/// <summary>
		/// Whether the day of nextRunCal is a run day (1 = Sunday ... 7 = Saturday), in a run week of
		/// its month and in a run week of the year.
		/// </summary>
		private bool daySatisfied(String runDays, String runWeeks, String runWeeksOfYear)
		{
			int dayOfWeek = (int) nextRunCal.DayOfWeek + 1;
			int weekOfMonth = (nextRunCal.Day - 1 + (int) new DateTime(nextRunCal.Year, nextRunCal.Month, 1).DayOfWeek) / 7 + 1;
			int weekOfYear = new System.Globalization.GregorianCalendar().GetWeekOfYear(nextRunCal, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
			return runDaySatisfied(dayOfWeek, runDays) && runDaySatisfied(weekOfMonth, runWeeks) && runWeeksOfYearSatisfied(weekOfYear, runWeeksOfYear);
		}

		/// <summary>
		/// Method invoked if schedule is to run on specific days or weeks, etc.
		/// Validates if the schedule start date and time is in future.
		/// </summary>
		internal virtual void  dayData(String runDays, String runWeeks, String runWeeksOfYear, int frequency)
		{
			try
			{
				// The search continues while the candidate is earlier than the current time or
				// earlier than the start date. Passing nextYearCal ends it, so the search is
				// bounded to about one year.
				while (nextRunCal.CompareTo(currentCal) < 0 || nextRunCal.CompareTo(startCal) < 0)
				{
					if (nextRunCal.CompareTo(nextYearCal) > 0)
					{
						break;
					}
					nextRunCal = nextRunCal.AddDays(frequency);
				}
				while (nextRunCal.CompareTo(nextYearCal) < 0 && !daySatisfied(runDays, runWeeks, runWeeksOfYear))
				{
					nextRunCal = nextRunCal.AddDays(1);
				}
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
			}
		}

		/// <summary>
		/// Period 5: the first run date (a day of the month in runDates) of a run month (0 =
		/// January) after now and not before the start date.
		/// </summary>
		internal virtual void  monthData(String runDates, String runMonths, int frequency)
		{
			try
			{
				while (nextRunCal.CompareTo(nextYearCal) < 0)
				{
					int runDate = runMonthSatisfied(nextRunCal.Month - 1, runMonths) ? getRunDate(runDates) : -1;
					if (runDate > 0)
					{
						nextRunCal = nextRunCal.AddDays(runDate - nextRunCal.Day);
						return;
					}
					nextRunCal = nextRunCal.AddDays(1 - nextRunCal.Day).AddMonths(1);
				}
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
			}
		}

		/// <summary>
		/// The first date of runDates in the month of nextRunCal, at its time, that is after now and
		/// not before the start date; -1 when none is left in that month.
		/// </summary>
		internal virtual int getRunDate(String runDates)
		{
			try
			{
				int runDate = -1;
				SupportClass1.Tokenizer tokenizer = new SupportClass1.Tokenizer(runDates, ",");
				while (tokenizer.HasMoreTokens())
				{
					int date = Int32.Parse(tokenizer.NextToken().Trim());
					if (date < 1 || date > DateTime.DaysInMonth(nextRunCal.Year, nextRunCal.Month) || (runDate > 0 && date > runDate))
					{
						continue;
					}
					DateTime run = nextRunCal.AddDays(date - nextRunCal.Day);
					if (run.CompareTo(currentCal) > 0 && run.CompareTo(startCal) >= 0)
					{
						runDate = date;
					}
				}
				return runDate;
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
				String s = "ScheduleCalculator.getRunDate():  ERROR calculating next run time for schedule = " + taskTitle;
				com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.activityLogFileInfo, s);
				com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.outputLogFileInfo, s);
				nextRunCal = nextRunCal.AddYears(1);
				return -1;
			}
		}

		/// <summary>
		/// Checks if the hour of day is present in the runHour.
		/// </summary>
		internal virtual bool runHourSatisfied(int hourOfDay, String runHours)
		{
			try
			{
				// Empty tokens are skipped, so a trailing comma as in "0,1,2,3," is accepted. For
				// example, hour 2 matches "0,1,2,3,". A token that is not a number logs the
				// schedule title and returns false.
				SupportClass1.Tokenizer tokenizer = new SupportClass1.Tokenizer(runHours, ",");
				while (tokenizer.HasMoreTokens())
				{
					String runHour = tokenizer.NextToken();
					if (!runHour.Equals(""))
					{
						int hour = Int32.Parse(runHour);
						if (hourOfDay == hour)
						{
							return true;
						}
					}
				}
				return false;
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
				String s = "ScheduleCalculator.runHourSatisfied():  ERROR calculating next run time for schedule = " + taskTitle;
				com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.activityLogFileInfo, s);
				com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.outputLogFileInfo, s);
				nextRunCal = nextRunCal.AddYears(1);
				return false;
			}
		}

		/// <summary>
		/// Checks if the day is present in the runDay.
		/// </summary>
		internal virtual bool runDaySatisfied(int dayOfWeek, String runDays)
		{
			try
			{
				// The days are matched the same way as hours. For example, day 7 matches the
				// default "1,2,3,4,5,6,7".
				SupportClass1.Tokenizer tokenizer = new SupportClass1.Tokenizer(runDays, ",");
				while (tokenizer.HasMoreTokens())
				{
					String day = tokenizer.NextToken();
					if (!day.Equals(""))
					{
						int dw = Int32.Parse(day);
						if (dayOfWeek == dw)
						{
							return true;
						}
					}
				}
				return false;
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
				String s = "ScheduleCalculator.runDaySatisfied():  ERROR calculating next run time for schedule = " + taskTitle;
				com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.activityLogFileInfo, s);
				com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.outputLogFileInfo, s);
				nextRunCal = nextRunCal.AddYears(1);
				return false;
			}
		}

		/// <summary>
		/// Checks if the month is present in the runMonth.
		/// </summary>
		internal virtual bool runMonthSatisfied(int monthOfYear, String runMonths)
		{
			try
			{
				// The months are matched the same way as hours and days.
				SupportClass1.Tokenizer tokenizer = new SupportClass1.Tokenizer(runMonths, ",");
				while (tokenizer.HasMoreTokens())
				{
					String month = tokenizer.NextToken();
					if (!month.Equals(""))
					{
						int m = Int32.Parse(month);
						if (monthOfYear == m)
						{
							return true;
						}
					}
				}
				return false;
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
				String s = "ScheduleCalculator.runMonthSatisfied():  ERROR calculating next run time for schedule = " + taskTitle;
				com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.activityLogFileInfo, s);
				com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.outputLogFileInfo, s);
				nextRunCal = nextRunCal.AddYears(1);
				return false;
			}
		}

		private bool runWeeksOfYearSatisfied(int weekOfYear, String runWeeksOfYear)
		{

			// WeekOfYear - This is the week number - from 1 to 52.
			if (runWeeksOfYear.Equals(""))
			{
				return true;
			}

			// either every or odd or every other week
			if (runWeeksOfYear.Equals("Schedule.ALL_WEEKS_OF_YEAR"))
			{
				return true;
			}

			// every other week
			if (runWeeksOfYear.Equals("Schedule.EVEN_WEEKS_OF_YEAR") && weekOfYear % 2 == 0)
			{
				return true;
			}
			if (runWeeksOfYear.Equals("Schedule.ODD_WEEKS_OF_YEAR") && weekOfYear % 2 != 0)
			{
				return true;
			}

			// specific weeks, or a single week
			// for example - 1, 2, 3, 15, 16, 17, 20, 23, 24
			if (runWeeksOfYear.Length > 0 && (runWeeksOfYear.IndexOf(",") > - 1 || runWeeksOfYear.IndexOf("-") == - 1))
			{
				SupportClass1.Tokenizer tokenizer = new SupportClass1.Tokenizer(runWeeksOfYear, ",");
				while (tokenizer.HasMoreTokens())
				{
					if (tokenizer.NextToken().Trim().Equals((Convert.ToString(weekOfYear))))
					{
						return true;
					}
				}
				return false;
			}

			// start-end periodic
			// for example - "12-2"
			if (runWeeksOfYear.Length > 0 && runWeeksOfYear.IndexOf("-") > - 1)
			{
				SupportClass1.Tokenizer tokenizer = new SupportClass1.Tokenizer(runWeeksOfYear, "-");
				if (tokenizer.HasMoreTokens())
				{
					try
					{
						int startWeek = Int32.Parse(tokenizer.NextToken());
						if (startWeek <= 0 || startWeek > 54)
						{
							String s = "ScheduleCalculator.runWeeksOfYearSatisfied(). Start Week should be greater than 0 and less than 54. schedule = " + taskTitle;
							com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.activityLogFileInfo, s);
							com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.outputLogFileInfo, s);
							return false;
						}
						int weeklyPeriod = Int32.Parse(tokenizer.NextToken());
						if (weeklyPeriod <= 0)
						{
							String s = "ScheduleCalculator.runWeeksOfYearSatisfied().  Weekly period should be greater than 0. schedule = " + taskTitle;
							com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.activityLogFileInfo, s);
							com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.outputLogFileInfo, s);
							return false;
						}
						for (int x = startWeek; x < 54; x += weeklyPeriod)
						{
							if (weekOfYear == x)
							{
								return true;
							}
						}
					}
					catch (System.FormatException)
					{
						// A non-numeric start or period is treated as no match rather than an
						// error.
						return false;
					}
				}
				return false;
			}
			return false;
		}
	}
}

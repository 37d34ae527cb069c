/*
 * Checks the schedule calculator and a running engine's schedule handling. The first class calls
 * getNextRun directly and builds each expected time from DateTime.Now, so the assertions hold
 * whatever the day or hour of the run. The second class starts an engine process for each test and
 * adds a schedule through the server message channel. It counts the schedule's runs from the
 * recent-schedules report, then checks suspending and re-creating schedules before it removes the
 * schedule file.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.var;
using com.fennovan.gui;
using Xunit;

namespace tests
{
	/// <summary>ScheduleCalculator's next runs, against expectations computed from now.</summary>
	public class ScheduleCalculatorTests
	{
		private const string AllHours = "0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23";
		private const string AllDays = "1,2,3,4,5,6,7";
		private const string AllWeeks = "1,2,3,4,5,6";
		private const string AllMonths = "0,1,2,3,4,5,6,7,8,9,10,11";

		public ScheduleCalculatorTests()
		{
			TestEnvironment.Init();
		}

		private static DateTime Next(int frequency, int period, int hour, int minute, string runHours, string runDays, string runWeeksOfYear, string runDates, string startDate)
		{
			// Only the hours, days, week-of-year, dates and start-date lists vary between tests;
			// all months and all weeks of the month are passed as allowed. The calculator's
			// argument order puts the months before the dates, and the weeks of the month before
			// the weeks of the year.
			return new ScheduleCalculator().getNextRun(frequency, period, hour, minute, runHours, runDays, AllMonths, runDates, AllWeeks, runWeeksOfYear, startDate);
		}

		[Fact]
		public void EveryTenSecondsIsTheNextMultipleOfTenSeconds()
		{
			DateTime before = DateTime.Now;
			// Period 0 with frequency 10 is expected to land on the next whole ten seconds, no
			// more than ten seconds ahead, with milliseconds cleared.
			DateTime next = Next(10, 0, 0, 0, AllHours, AllDays, "", "1", "");
			Assert.True(next > before && next <= DateTime.Now.AddSeconds(10));
			Assert.Equal(0, next.Second % 10);
			Assert.Equal(0, next.Millisecond);
		}

		[Fact]
		public void EveryFifteenMinutesStaysInsideTheRunHours()
		{
			DateTime now = DateTime.Now;
			// Allowing only the hour two hours ahead forces the run there at minute 5; near
			// midnight AddHours rolls the expectation into tomorrow, which the hour number alone
			// still matches.
			DateTime runHour = now.Date.AddHours(now.Hour + 2);
			DateTime next = Next(15, 1, 0, 5, runHour.Hour.ToString(), AllDays, "", "1", "");
			Assert.Equal(runHour.AddMinutes(5), next);
		}

		[Fact]
		public void DailyAtATimeThatHasPassedRunsTomorrow()
		{
			DateTime now = DateTime.Now;
			// Asking for the current hour and minute, which have already begun, must give the same
			// time tomorrow.
			Assert.Equal(now.Date.AddDays(1).AddHours(now.Hour).AddMinutes(now.Minute), Next(1, 3, now.Hour, now.Minute, AllHours, AllDays, "", "1", ""));
		}

		[Fact]
		public void WeeklyRunsOnTheGivenDayInOddOrEvenWeeks()
		{
			DateTime day = DateTime.Now.Date.AddDays(2);
			// DayOfWeek counts Sunday as 0 while the list uses 1 to 7, so a Tuesday, 2, becomes
			// "3".
			string runDay = ((int) day.DayOfWeek + 1).ToString();
			Assert.Equal(day.AddHours(10), Next(1, 4, 10, 0, AllHours, runDay, "", "1", ""));
			// The week number of the target day decides which parity selector excludes it, and
			// that exclusion pushes the expected run seven days on.
			int week = new GregorianCalendar().GetWeekOfYear(day, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
			string otherWeeks = week % 2 == 0 ? "Schedule.ODD_WEEKS_OF_YEAR" : "Schedule.EVEN_WEEKS_OF_YEAR";
			Assert.Equal(day.AddDays(7).AddHours(10), Next(1, 4, 10, 0, AllHours, runDay, otherWeeks, "1", ""));
		}

		[Fact]
		public void MonthlyRunsOnTheFirstOfTheNextRunMonth()
		{
			DateTime now = DateTime.Now;
			DateTime first = now.Date.AddDays(1 - now.Day).AddHours(10);
			// If 10:00 on the 1st has already passed this month, the expectation moves to next
			// month; on the 15th, AddDays(-14) reaches the 1st.
			DateTime expected = first > now ? first : first.AddMonths(1);
			Assert.Equal(expected, Next(1, 5, 10, 0, AllHours, AllDays, "", "1", ""));
			// Months here are numbered 0 to 11, so Month % 12 names the month after the expected
			// one: a March run (3) allows only index 3, April, and a December run gives 0,
			// January.
			Assert.Equal(expected.AddMonths(1), new ScheduleCalculator().getNextRun(1, 5, 10, 0, AllHours, AllDays, (expected.Month % 12).ToString(), "1", AllWeeks, "", ""));
		}

		[Fact]
		public void AStartDateInTheFutureHoldsTheRunBack()
		{
			DateTime start = DateTime.Now.Date.AddDays(5);
			// The start date is written month first in the invariant culture.
			Assert.Equal(start.AddHours(10), Next(1, 3, 10, 0, AllHours, AllDays, "", "1", start.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)));
		}

		[Fact]
		public void ABadNumberInAListFindsNoRunWithinAYear()
		{
			// A non-numeric entry in the days, hours or dates list must leave no run found within
			// the next year.
			Assert.True(Next(1, 3, 10, 0, AllHours, "1,x", "", "1", "") > DateTime.Now.AddYears(1));
			Assert.True(Next(5, 1, 0, 0, "x", AllDays, "", "1", "") > DateTime.Now.AddYears(1));
			Assert.True(Next(1, 5, 10, 0, AllHours, AllDays, "", "x", "") > DateTime.Now.AddYears(1));
		}
	}

	/// <summary>A schedule run by the engine every two seconds.</summary>
	public class ScheduledRunTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own engine process,
		/// which Dispose kills.
		/// </summary>
		private readonly Process engine = EngineTests.StartEngine();

		public void Dispose()
		{
			engine.Kill();
		}

		private static int Runs(string title)
		{
			// Each run adds "title#" to the report, so the run count is the number of pieces after
			// splitting, minus one: "a#x a#y" splits into three pieces, two runs.
			return EngineLauncher.sendEngineServerMsg("GET_RECENT_SCHEDULES_INFORMATION").Split(new[] { title + "#" }, StringSplitOptions.None).Length - 1;
		}

		[Fact]
		public void ARunsEveryTwoSecondsUntilSuspended()
		{
			NameValueCollection schedule = new NameValueCollection();
			schedule["TASK_TITLE"] = "every2s";
			schedule["TASK_TYPE"] = "VARIABLES_SET";
			schedule[Task.PARAMETERS[0]] = "every2s";
			schedule[Task.PARAMETERS[1]] = "every2s::ran";
			schedule[Task.PARAMETERS[2]] = "$%TIME%$";
			schedule["Schedule.FREQUENCY"] = "2";
			schedule["Schedule.PERIOD"] = "0";
			schedule["Schedule.RUN_HOURS"] = "0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23";
			schedule["Schedule.RUN_WEEKS"] = "1,2,3,4,5,6";
			WriteData.writeScheduleData("", schedule);
			Assert.Equal("OK", EngineLauncher.sendEngineServerMsg("ADD_SCHEDULE^every2s"));
			Assert.Contains("every2s#", EngineLauncher.sendEngineServerMsg("GET_ACTIVE_SCHEDULES_INFORMATION"));
			// Waiting for two runs shows the schedule fires repeatedly, and the variable it sets
			// must then exist.
			EngineTests.WaitFor(() => Runs("every2s") >= 2);
			Assert.NotNull(GetVariables.getValue("every2s::ran"));

			EngineLauncher.sendEngineServerMsg("SUSPEND_SCHEDULE^every2s");
			Assert.DoesNotContain("every2s#", EngineLauncher.sendEngineServerMsg("GET_ACTIVE_SCHEDULES_INFORMATION"));
			int runs = Runs("every2s");
			// Three seconds is longer than the two-second frequency, so a schedule that was still
			// active would add a run.
			Thread.Sleep(3000);
			Assert.Equal(runs, Runs("every2s"));

			// Re-creating all schedules brings back the suspended one, because its schedule file
			// still exists.
			EngineLauncher.sendEngineServerMsg("CREATE_ALL_SCHEDULES");
			Assert.Contains("every2s#", EngineLauncher.sendEngineServerMsg("GET_ACTIVE_SCHEDULES_INFORMATION"));
			EngineLauncher.sendEngineServerMsg("SUSPEND_ALL_SCHEDULES");
			Assert.Equal("", EngineLauncher.sendEngineServerMsg("GET_ACTIVE_SCHEDULES_INFORMATION"));
			// The schedule file is removed so that engines started later do not load this
			// schedule.
			System.IO.File.Delete(ReadData.getScheduleFilepath("every2s"));
		}
	}
}

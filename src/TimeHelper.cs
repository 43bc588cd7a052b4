/*
 * Time formatting and comparison helpers built on local DateTime.Now. One formats a race time, one
 * counts seconds since 1970-01-01, and one tests whether a calendar date has passed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TimeHelper 
{
	static DateTime mOrginTime = new DateTime(1970,1,1);
	/// <summary>
	/// Static scratch value shared by all calls to GetMatchTimeString.
	/// </summary>
	static TimeSpan mTimeSpan;

	public TimeHelper()
	{
	}

	public static string GetMatchTimeString( float seconds )
	{
		// The negated test also catches NaN, which fails every comparison.
		if ( !( seconds >= 0 ) )
			return "59:59:99";
		mTimeSpan = TimeSpan.FromSeconds( seconds );
		// Prints minutes:seconds:centiseconds and drops hours. Example: 75.5 s gives "01:15:50".
		return string.Format( "{0:00}:{1:00}:{2:00}", mTimeSpan.Minutes, mTimeSpan.Seconds, mTimeSpan.Milliseconds / 10 );
	}

	public static int GetTotalSecondsFromOrg() {
		// The epoch date has an unspecified kind and Now is local time, so the count is local
		// seconds since 1970, not UTC.
		return (int)DateTime.Now.Subtract(mOrginTime).TotalSeconds;
	}
	
	public static bool CompareNowToTime(int year ,int month, int day) {
		// True only strictly after midnight at the start of that date. An invalid date makes the
		// DateTime constructor throw.
		return DateTime.Now > new DateTime(year,month,day);
	}
}

/*
 * Serializable holders for one client date and time with its validity flags, and for a date range
 * that pairs two of them with an age in days.
 */
using System;

namespace WebAuditReport
{
	[Serializable]
	public class ClientDateTimeObj
	{
		public bool isDateValid;
		public bool isTimeValid;
		public DateTime datetime;
		public string utcDateString;
	}

	[Serializable]
	public class ClientDateRangeObj
	{
		public string rangeType;	// RANGE, BEGINNING, ENDING, BYAGE
		public ClientDateTimeObj startTimeObj;
		public ClientDateTimeObj endTimeObj;
		public int ageInDays;

		public ClientDateRangeObj()
		{
			startTimeObj = new ClientDateTimeObj();
			endTimeObj = new ClientDateTimeObj();
		}
	}
}

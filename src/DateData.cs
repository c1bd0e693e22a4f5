/*
 * Tracks the in-game calendar and formats it for display. AdvanceTime steps through the times of
 * day, and after Night it rolls the weekday, the day of month and the month over. Month lengths
 * come from the calendar year 2022. OrdinalFormater supplies the day suffixes used by ToString.
 */
using System;
using UnityEngine;

internal static class OrdinalFormater
{
    public static string Ordinal(int value)
    {
        string suff = "th";

        // The last two digits decide the suffix: 11 to 13 keep "th" (112 gives "112th"), otherwise
        // the last digit picks one, so 21 gives "21st" and 102 gives "102nd".
        int lastTwoDigits = value % 100;
        if (lastTwoDigits < 11 || lastTwoDigits > 13)
        {
            switch (lastTwoDigits % 10)
            {
                case 1:
                    suff = "st";
                    break;
                case 2:
                    suff = "nd";
                    break;
                case 3:
                    suff = "rd";
                    break;
            }
        }

        return string.Format("{0}{1}", value, suff);
    }
}

[Serializable]
public class DateData
{
    public WeekDays WeekDay = WeekDays.Monday;

    public Month Month = Month.July;

    public TimeOfDay TimeOfDay;

    public int Day = 1;

    // Start at the beginning of August
    public static DateData StartingDate => new DateData { TimeOfDay = TimeOfDay.Morning, WeekDay = WeekDays.Monday, Month = Month.August, Day = 1 };

    // Advances time to the next time in the day.  Example Monday's Morning -> Mondays AfterNoon.
    public void AdvanceTime()
    {
        // Stepping by one depends on the TimeOfDay values being in order with Night last.
        if (TimeOfDay != TimeOfDay.Night)
        {
            TimeOfDay += 1;
        }
        else
        {
            TimeOfDay = TimeOfDay.Morning;
            if (WeekDay != WeekDays.Saturday)
            {
                WeekDay += 1;
            }
            else
            {
                WeekDay = WeekDays.Sunday;
            }
            // Month is passed as a calendar month number, so its values must be 1 to 12. For
            // example, Night on August 31 becomes Morning on September 1.
            if (Day != DateTime.DaysInMonth(2022, (int)Month))
            {
                Day += 1;
            }
            else
            {
                Day = 1;

                if (Month != Month.December)
                {
                    Month += 1;
                }
                else
                {
                    Month = Month.January;
                }
            }
        }
    }

    public string GetDate()
    {
        // Story uses this as a key for the time slot, such as "Morning August 1"; it leaves out
        // the weekday and the year.
        return string.Format("{0} {1} {2}", TimeOfDay, Month, Day);
    }

    public override string ToString()
    {
        // The abbreviated names are looked up by the same numeric value, so MonthAbv and
        // WeekDaysAbv must line up with Month and WeekDays. The day ordinal, argument 2, is placed
        // last.
        return TextReplacer.Replace(
            string.Format(
                format: "[{0}] [{1}] [{3}] {2}",
                TimeOfDay.ToString().ToLower(),
                Enum.GetName(typeof(MonthAbv), Month).ToLower(),
                OrdinalFormater.Ordinal(Day),
                Enum.GetName(typeof(WeekDaysAbv), WeekDay).ToLower()));
    }
}

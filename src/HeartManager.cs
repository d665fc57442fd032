/*
 * Returns the seconds left until 17:59:59 when the local time falls in the hour starting at
 * 16:59:59, and 0 otherwise; at 17:30:00 it returns about 1799.
 */
using System;

public class HeartManager : Singleton<HeartManager>
{
    public HeartManager()
    {
    }

    public double TotalSeconds()
    {
        DateTime start = DateTime.Parse(DateTime.Now.ToShortDateString() + " 16:59:59");
        DateTime end = DateTime.Parse(DateTime.Now.ToShortDateString() + " 17:59:59");
        bool compare = DateTime.Compare(DateTime.Now, start) >= 0 && DateTime.Compare(DateTime.Now, end) < 0;
        if (compare)
        {
            TimeSpan timeSpan = end - DateTime.Now;
            return timeSpan.TotalSeconds;
        }
        else
        {
            return 0;
        }
    }
}

using System;

public static class TimeManager
{
    /// <summary> Seconds since 1970-01-01 UTC, the basis of the Unix timestamps kept in PlayerPrefs. </summary>
    public static int GetUnixTime()
    {
        return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }
}

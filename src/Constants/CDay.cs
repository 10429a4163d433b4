namespace Constants
{
    /// <summary>
    /// 曜日。Sunday が 0、Saturday が 6。
    /// </summary>
    public enum CDay
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
    }
}

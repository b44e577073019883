/*
 * Date precision levels, from the year alone up to full date and time.
 */
using System;

namespace DrariMex.GalmeLio.KML
{
    public enum DateTimeMode
    {
        Year,
        YearMonth,
        Date,
        DateTime
    }
}

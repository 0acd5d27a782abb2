/*
 * How precise a work's date is, from the year alone up to the full day.
 */
namespace Pelrovio.PS.Auto.Core.Enumeration.Works;

public enum DateEnum
{
    JustYear,
    JustYearAndMonth,
    YearAndMonthAndDay
}

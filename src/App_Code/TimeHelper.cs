/*
 * Two private calendar helpers that work on whole dates. IsInSameWeek compares how many days dtmS
 * lies before dtmE with dtmE's weekday number, and WeekOfMonth counts which week of its month a
 * date falls in.
 */
using System;

namespace _IXVOBEX.App_Code
{
    class TimeHelper
    {
        #region 判断两日期是否是同一周
        /// <summary>
        /// 判断两日期是否是同一周(周一为第一天)
        /// </summary>
        /// <param name="dtmS">规定日期</param>
        /// <param name="dtmE">输入日期</param>
        /// <returns></returns>
        private bool IsInSameWeek(DateTime dtmS, DateTime dtmE)
        {
            TimeSpan date = dtmE.Date - dtmS.Date;
            double Days = date.TotalDays;
            int dayOfWeek = Convert.ToInt32(dtmE.DayOfWeek);
            // Sunday becomes 7, so weeks run Monday 1 to Sunday 7. For example, a Wednesday dtmE
            // (3) accepts a Monday two days earlier but not the Sunday three days earlier.
            if (dayOfWeek == 0) dayOfWeek = 7;
            if (Days >= 7 || Days >= dayOfWeek)
                return false;
            return true;
        }
        #endregion

        #region 获取指定日期是本月中的第几周

        /// <summary>
        /// 获取指定日期是本月中的第几周
        /// </summary>
        /// <param name="dtSel">指定日期(年月日)</param>
        /// <param name="sundayStart">是否每周第一天从周日开始 true:周日开始 false:周一开始</param>
        /// <returns>返回结果:本月中的第几周</returns>
        private int WeekOfMonth(DateTime dtSel, bool sundayStart)
        {
            // 如果是1号,则是第一周
            if (dtSel.Day == 1) return 1;

            DateTime dtMonthStart = new DateTime(dtSel.Year, dtSel.Month, 1);
            int iWeekDay = (int)dtMonthStart.DayOfWeek;
            if (!sundayStart)
            {
                iWeekDay--;
                if (iWeekDay < 0)
                    iWeekDay = 6; // 周日为第七天
            }

            // 第一周剩余的天数
            int restDays = 7 - iWeekDay;

            // 判断是否是第一周
            if (dtSel.Day <= restDays) return 1;

            // Shifts the day so week 2 begins at a multiple of 7, then rounds up. With Monday
            // weeks, a month starting on Wednesday gives restDays 5, so day 10 becomes 12, which
            // is week 2.
            int lastDay = dtSel.Day + 7 - restDays;
            return lastDay / 7 + (lastDay % 7 > 0 ? 1 : 0);
        }
        #endregion
    }
}

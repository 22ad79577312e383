/*
 * Matches a visitor when the server's current time lies between the editor's start and end dates.
 * For monthly or yearly repeats, IsMatch first moves today's date into the start date's month or
 * year, or the one after when that lands before the start, using GetValidDate to clamp days the
 * target month lacks. Today's date is compared with the end date, so that the whole end day matches.
 */
using System;
using System.Security.Principal;
using System.Web;
using EPiServer.Personalization.VisitorGroups;
using EPiServer.Personalization.VisitorGroups.Criteria;

namespace CriteriaPack.EventTimeCriterion
{
    [VisitorGroupCriterion(
        Category = "Time and Place Criteria",
        Description = "Match specific period time",
        DisplayName = "Event")]
    public class EventCriterion : CriterionBase<EventCriterionModel>
    {
        private ICurrentTimeProvider _currentTimeProvider;

        public EventCriterion()
        {
            _currentTimeProvider = new ServerCurrentTimeProvider();
        }

        public override bool IsMatch(IPrincipal principal, HttpContextBase httpContext)
        {
            var startTime = Model.StartTime;
            var endTime = Model.EndTime;

            var now = _currentTimeProvider.GetNow(httpContext.Request);

            var isMatch = false;

            switch (Model.RepeatType)
            {
                case RepeatType.EveryMonth:
                    // The shifted now has no time of day; e.g. start 2024-02-10 and today the 31st
                    // gives 2024-02-29.
                    now = GetValidDate(startTime.Year,startTime.Month,now.Day);
                    now = now < startTime.Date ? now.AddMonths(1) : now;
                    break;
                case RepeatType.EveryYear:
                    now = GetValidDate(startTime.Year,now.Month, now.Day);
                    now = now < startTime.Date ? now.AddYears(1) : now;
                    break;
            }
            
            if (startTime.Equals(endTime))
            {
                // E.g. start and end both 2024-03-05, now 14:30 that day: now is past start and
                // its date equals end, so it matches.
                isMatch = (now >= startTime) && GetValidDate(now.Year, now.Month, now.Day) <= endTime ;
            }
            else
            {
                isMatch = (now >= startTime) && (now.Date <= endTime);
            }

            return isMatch;
        }

        public DateTime GetValidDate(int year, int month, int day)
        {
            int numberDayInMonth = DateTime.DaysInMonth(year, month);
            if (day > numberDayInMonth || day < 1)
            {
                day = numberDayInMonth;
            }
            return new DateTime(year, month, day);
        }
        
        private class ServerCurrentTimeProvider : ICurrentTimeProvider
        {
            public DateTime GetNow(HttpRequestBase request)
            {
                return DateTime.Now;
            }
        }
    }
}

/*
 * Tells EventCriterion the current time for a request; its ServerCurrentTimeProvider reads the server's clock.
 */
using System;
using System.Web;

namespace CriteriaPack.EventTimeCriterion
{
    public interface ICurrentTimeProvider
    {
        DateTime GetNow(HttpRequestBase request);
    }
}

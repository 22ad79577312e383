/*
 * Tests of the event criterion, run through the example's host part. The criterion reads the
 * server's clock, so dates come from today or, for the repeats, from past years.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using CriteriaPack.EventTimeCriterion;
using EPiServer.Personalization.VisitorGroups;
using Xunit;

namespace CriteriaPack.EventTimeCriterion.Tests
{
    public class EventCriterionTests
    {
        /// <summary>
        /// Read once when the class loads, at local midnight, so every date built from it in these
        /// tests falls on midnight.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;

        private static bool IsMatch(DateTime start, DateTime end, RepeatType repeatType)
        {
            // Single throws unless exactly one type in the criterion's assembly carries the
            // criterion attribute, so adding a second criterion breaks this helper.
            var type = typeof(EventCriterion).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<VisitorGroupCriterionAttribute>() != null);
            var model = new EventCriterionModel { StartTime = start, EndTime = end, RepeatType = repeatType };
            // The host part copies the model onto a new criterion and asks it with no principal
            // and a bare localhost request.
            return Example.Program.IsMatch(type, model);
        }

        [Fact]
        public void NeverMatchesOnlyAPeriodAroundNow()
        {
            Assert.True(IsMatch(Today.AddDays(-1), Today.AddDays(1), RepeatType.Never));
            // Expects an end at today's midnight to still match, so the end date stands for its
            // whole day.
            Assert.True(IsMatch(Today.AddDays(-1), Today, RepeatType.Never));
            Assert.False(IsMatch(Today.AddDays(1), Today.AddDays(2), RepeatType.Never));
            Assert.False(IsMatch(Today.AddDays(-3), Today.AddDays(-2), RepeatType.Never));
        }

        [Fact]
        public void EveryMonthMovesTodayIntoTheStartMonth()
        {
            // Any day from 1 to 31 falls within January 1 to 31, so this holds whatever today is.
            Assert.True(IsMatch(new DateTime(2023, 1, 1), new DateTime(2023, 1, 31), RepeatType.EveryMonth));
            // If today is 2025-03-10, the period runs from 2023-02-11 to 2023-03-10 and ends on
            // today's day of the month.
            Assert.True(IsMatch(Today.AddMonths(-25).AddDays(1), Today.AddMonths(-24), RepeatType.EveryMonth));
        }

        [Fact]
        public void EveryYearMovesTodayIntoTheStartYear()
        {
            // 2024 is a leap year, so every month and day, February 29 included, lies inside this
            // period.
            Assert.True(IsMatch(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31), RepeatType.EveryYear));
            Assert.True(IsMatch(Today.AddYears(-3).AddDays(1), Today.AddYears(-2), RepeatType.EveryYear));
        }

        [Fact]
        public void EqualStartAndEndMatchThatWholeDay()
        {
            Assert.True(IsMatch(Today, Today, RepeatType.Never));
            Assert.False(IsMatch(Today.AddDays(-1), Today.AddDays(-1), RepeatType.Never));
        }

        [Fact]
        public void GetValidDateClampsToTheMonthsLastDay()
        {
            var criterion = new EventCriterion();
            // Day 31 does not exist in February 2023, and the expected result is that month's last
            // day.
            Assert.Equal(new DateTime(2023, 2, 28), criterion.GetValidDate(2023, 2, 31));
            Assert.Equal(new DateTime(2023, 4, 30), criterion.GetValidDate(2023, 4, 0));
        }

        [Fact]
        public void CopyLeavesTheSavedModelAsItWas()
        {
            var saved = new EventCriterionModel { StartTime = Today };
            ((EventCriterionModel)saved.Copy()).StartTime = Today.AddDays(1);
            Assert.Equal(Today, saved.StartTime);
        }

        [Fact]
        public void EachLabelKeyHasATextInTheLanguageFile()
        {
            var language = new XmlDocument();
            language.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lang", "EventCriterion.xml"));
            foreach (var property in typeof(EventCriterionModel).GetProperties())
            {
                var widget = property.GetCustomAttribute<DojoWidgetAttribute>();
                if (widget != null && widget.LabelTranslationKey != null)
                {
                    // The key is appended to the path as it stands, so it must begin with a slash.
                    // A missing node gives null, and the key becomes the failure message.
                    var text = language.SelectSingleNode("/languages/language" + widget.LabelTranslationKey);
                    Assert.False(string.IsNullOrWhiteSpace(text?.InnerText), widget.LabelTranslationKey);
                }
            }
        }
    }
}

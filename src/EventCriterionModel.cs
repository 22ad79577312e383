/*
 * Holds what an editor enters for the event criterion: start and end dates picked with Dojo date
 * boxes, and a repeat choice listed from the RepeatType enum. EventCriterion reads these three
 * values each time it checks a match.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EPiServer.Data;
using EPiServer.Personalization.VisitorGroups;

namespace CriteriaPack.EventTimeCriterion
{
    public class EventCriterionModel : CriterionModelBase
    {
        private DateTime _startTime;
        private DateTime _endTime;
        /// <summary>
        /// Defaults to Never, the enum's zero value, when no choice is stored.
        /// </summary>
        private RepeatType _repeatType;

        public Identity Id { get; set; }

        [DojoWidget(
            WidgetType = "dijit.form.DateTextBox",
            LabelTranslationKey = "/shell/cms/visitorgroups/criteria/event/starttime")]
        [Required]
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        [Required]
        [DojoWidget(
            WidgetType = "dijit.form.DateTextBox",
            LabelTranslationKey = "/shell/cms/visitorgroups/criteria/event/endtime")]
        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        [DojoWidget(
            SelectionFactoryType = typeof(EPiServer.Web.Mvc.VisitorGroups.EnumSelectionFactory),
            AdditionalOptions = "{ selectOnClick: true }")]
        public RepeatType RepeatType
        {
            get { return _repeatType; }
            set { _repeatType = value; }
        }

        /// <summary>
        /// Uses the base class's shallow copy; the dates and repeat type are value types, so each
        /// copy holds its own.
        /// </summary>
        public override ICriterionModel Copy()
        {
            return ShallowCopy();
        }
    }
}

/*
 * Choices for how an event period repeats; Never compares dates as entered.
 */
namespace CriteriaPack.EventTimeCriterion
{
    public enum RepeatType
    {
        Never,
        EveryMonth,
        EveryYear
    }
}

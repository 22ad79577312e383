/*
 * Does the CMS host's part: builds the saved model from the command line (start, end, optional
 * repeat type), finds each criterion by its attribute, gives it a copy and asks it about a request.
 */
using System;
using System.Reflection;
using System.Web;
using CriteriaPack.EventTimeCriterion;
using EPiServer.Personalization.VisitorGroups;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var model = new EventCriterionModel
            {
                StartTime = DateTime.Parse(args[0]),
                EndTime = DateTime.Parse(args[1]),
                RepeatType = args.Length > 2 ? (RepeatType)Enum.Parse(typeof(RepeatType), args[2]) : RepeatType.Never
            };
            foreach (var type in typeof(EventCriterion).Assembly.GetTypes())
            {
                var attribute = type.GetCustomAttribute<VisitorGroupCriterionAttribute>();
                if (attribute != null)
                {
                    Console.WriteLine("{0} ({1}): {2}", attribute.DisplayName, attribute.Category, IsMatch(type, model) ? "match" : "no match");
                }
            }
        }

        public static bool IsMatch(Type criterionType, ICriterionModel savedModel)
        {
            var criterion = Activator.CreateInstance(criterionType);
            criterionType.GetProperty("Model").SetValue(criterion, savedModel.Copy());
            var request = new HttpRequest("", "http://localhost/", "");
            var httpContext = new HttpContextWrapper(new HttpContext(request, new HttpResponse(null)));
            return (bool)criterionType.GetMethod("IsMatch").Invoke(criterion, new object[] { null, httpContext });
        }
    }
}

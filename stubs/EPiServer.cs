/*
 * A plain stand-in for the CMS host's types, which no registry serves: only what the event
 * criterion uses, so that it builds and runs outside the host. The host itself is not rebuilt.
 */
using System;
using System.Security.Principal;
using System.Web;

namespace EPiServer.Data
{
    public class Identity
    {
    }
}

namespace EPiServer.Web.Mvc.VisitorGroups
{
    public class EnumSelectionFactory
    {
    }
}

namespace EPiServer.Personalization.VisitorGroups
{
    public interface ICriterionModel
    {
        ICriterionModel Copy();
    }

    public abstract class CriterionModelBase : ICriterionModel
    {
        public abstract ICriterionModel Copy();

        protected ICriterionModel ShallowCopy()
        {
            return (ICriterionModel)MemberwiseClone();
        }
    }

    public class VisitorGroupCriterionAttribute : Attribute
    {
        public string Category { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
    }

    public class DojoWidgetAttribute : Attribute
    {
        public string WidgetType { get; set; }
        public string LabelTranslationKey { get; set; }
        public Type SelectionFactoryType { get; set; }
        public string AdditionalOptions { get; set; }
    }
}

namespace EPiServer.Personalization.VisitorGroups.Criteria
{
    public abstract class CriterionBase<TModel> where TModel : class, ICriterionModel
    {
        public TModel Model { get; set; }

        public abstract bool IsMatch(IPrincipal principal, HttpContextBase httpContext);
    }
}

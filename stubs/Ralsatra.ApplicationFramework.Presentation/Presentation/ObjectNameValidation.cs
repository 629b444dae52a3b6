// Stand-in for the host framework's object name validation (Ralsatra.ApplicationFramework.Presentation.Services.ObjectNameValidation):
// a name the user gives an object (worklist, experiment) may not contain characters that a file name cannot hold.
using System.Globalization;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ralsatra.ApplicationFramework.Presentation.Services.ObjectNameValidation
{
    public enum ObjectName
    {
        WorkList,
        Experiment
    }

    public interface IObjectNameValidationService
    {
        /// <summary>Throws a RalsatraException naming the first character the name may not contain.</summary>
        void Validate(string name, ObjectName objectName);
    }

    public class ObjectNameValidationService : IObjectNameValidationService
    {
        public const string NotAllowedCharacters = "\\/:*?\"<>|";

        public void Validate(string name, ObjectName objectName)
        {
            var index = (name ?? string.Empty).IndexOfAny(NotAllowedCharacters.ToCharArray());
            if (index >= 0)
            {
                throw new RalsatraException(new FixedValueRalsatraMessage(string.Format(CultureInfo.CurrentCulture,
                    "The {0} name must not contain the character '{1}'.", objectName, name[index])));
            }
        }
    }
}

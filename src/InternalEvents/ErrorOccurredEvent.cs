using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Setup.InternalEvents
{
    /// <summary>
    /// Event which is raised when a error occurred.
    /// </summary>
    public class ErrorOccurredEvent : EventAggregatorEventBase<EmptyEventArgument>
    {
    }

    public class ErrorOccurredEventArguments
    {
    }
}

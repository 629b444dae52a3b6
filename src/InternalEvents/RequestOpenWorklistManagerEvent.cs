namespace Ident.Setup.InternalEvents
{
    using Ralsatra.ApplicationFramework.Foundation.Events;

    /// <summary>
    /// This event is used to request the opening of the worklistmanager.
    /// </summary>
    public class RequestOpenWorklistManagerEvent : EventAggregatorEventBase<EmptyEventArgument>
    {
    }
}

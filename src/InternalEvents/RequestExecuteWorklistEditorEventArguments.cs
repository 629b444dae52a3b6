/*
 * Pairs an aggregator event with an argument class holding one worklist id, fixed in the
 * constructor, so subscribers to RequestExecuteWorklistEvent receive that id unchanged.
 */
using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Setup.InternalEvents
{
    public class RequestExecuteWorklistEditorEventArguments
    {
        public int WorklistId { get; private set; }

        public RequestExecuteWorklistEditorEventArguments(int worklistId)
        {
            this.WorklistId = worklistId;
        }
    }

    public class RequestExecuteWorklistEvent : EventAggregatorEventBase<RequestExecuteWorklistEditorEventArguments>
    {
    }
}

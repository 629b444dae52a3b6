/*
 * Defines an aggregator event whose payload holds an editor action, a worklist id and a
 * run-prohibition flag, all set once in the constructor and read-only afterwards.
 */
using Ident.Setup.Utility;
using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Setup.InternalEvents
{
    public class RequestOpenWorklistEditorEventArguments
    {
        public WorklistEditorAction Action { get; private set; }
        public int WorklistId { get; private set; }
        public bool IsRunProhibited { get; private set; }

        public RequestOpenWorklistEditorEventArguments(WorklistEditorAction action, int worklistId, bool canRunProhibited)
        {
            this.Action = action;
            this.WorklistId = worklistId;
            // The canRunProhibited argument is stored exactly as given, so passing true makes
            // IsRunProhibited true.
            this.IsRunProhibited = canRunProhibited;
        }
    }

    public class RequestOpenWorklistEditorEvent : EventAggregatorEventBase<RequestOpenWorklistEditorEventArguments>
    {
    }
}

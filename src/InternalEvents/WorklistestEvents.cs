using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Setup.InternalEvents
{
    /// <summary>
    /// Payload for WorklistLostLockEvent; the name is stored as passed, with no null check.
    /// </summary>
    public class WorklistLostLockArgs
    {
        /// <summary>Holds the name of the worklist for which the lock was lost</summary>
        public string WorklistName { get; private set; }

        public WorklistLostLockArgs(string worklistName)
        {
            this.WorklistName = worklistName;
        }
    }

    /// <summary>Event to indicate that a lost lock was detected in the worklist editor and a new version of the worklist is ready</summary>
    public class WorklistLostLockEvent : EventAggregatorEventBase<WorklistLostLockArgs>
    {
    }

    /// <summary>
    /// This is a signal only: it publishes EmptyEventArgument, so subscribers receive no data.
    /// </summary>
    public class CloseWorklistEditorEvent : EventAggregatorEventBase<EmptyEventArgument>
    {
    }
}

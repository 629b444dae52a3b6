using Ident.ObjectModel.ApplicationErrorMessages;
using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Setup.InternalEvents
{
    // Event to delete the messages in the messagebox after saving the workstation settings.
    public class DeleteErrorMessageFromAutoImportQWServiceEvent : EventAggregatorEventBase<DeleteErrorMessageFromAutoImportQWServiceEventArguments>
    {
    }

    /// <summary>
    /// Payload for DeleteErrorMessageFromAutoImportQWServiceEvent; the error is set once by the
    /// constructor and is read-only to subscribers.
    /// </summary>
    public class DeleteErrorMessageFromAutoImportQWServiceEventArguments
    {
        /// <summary>
        /// The error which is shown.
        /// </summary>
        public TalriTroAutoImportError Error { get; private set; }

        public DeleteErrorMessageFromAutoImportQWServiceEventArguments(TalriTroAutoImportError error)
        {
            // Stored as passed; a null error is not rejected here.
            this.Error = error;
        }
    }
}

/*
 * Declares an aggregator event that carries no payload and is named for requesting disposal of the
 * setup wizard.
 */
using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Setup.InternalEvents
{
    public class RequestDisposeSetupWizardEvent : EventAggregatorEventBase<EmptyEventArgument>
    {
    }
}

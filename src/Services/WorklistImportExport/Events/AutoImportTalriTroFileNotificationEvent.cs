/*
 * Declares an event aggregator event whose payload is
 * AutoImportTalriTroFileNotificationEventArguments; it adds no members of its own.
 */
using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Setup.Services.WorklistImportExport.Events
{
	public class AutoImportTalriTroFileNotificationEvent : EventAggregatorEventBase<AutoImportTalriTroFileNotificationEventArguments>
	{
	}
}

namespace Ident.Setup.Services.WorklistImportExport.Events
{
    using System;

    using Ralsatra.ApplicationFramework.Foundation.Events;

    /// <summary>
    /// Event which is fired when an exception occurred during autoimport.
    /// </summary>
    public class AutoImportTalriTroWorklistExceptionEvent : EventAggregatorEventBase<Exception>
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the AutoImportTalriTroWorklistExceptionEvent class.
        /// </summary>
        public AutoImportTalriTroWorklistExceptionEvent()
        {
        }

        #endregion
    }
}

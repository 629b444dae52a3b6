// Stand-in for the host's transfer objects (Ident.Infrastructure.TransferObjects) and theme utilities.
using System;
using Ralsatra.ApplicationFramework.Foundation.Model;

namespace Ident.Infrastructure.TransferObjects
{
    /// <summary>A row of a grid where several rows can be selected.</summary>
    [Serializable]
    public class MultipleRowSelectionBehaviorTO : TransferObjectBase
    {
        /// <summary>Whether the row's header is selected (the row is one of the selected rows).</summary>
        public bool IsResultRowHeaderSelected { get; set; }
    }

    [Serializable]
    public class WorklistAssaySummaryTO : TransferObjectBase
    {
        public string Name { get; set; }

        public string ShortName { get; set; }

        public int NumberOfSamples { get; set; }
    }

    [Serializable]
    public class WorklistAssayKitInformationTO : TransferObjectBase
    {
        /// <summary>The plugin that validates the kit information.</summary>
        public string PluginKey { get; set; }
    }
}

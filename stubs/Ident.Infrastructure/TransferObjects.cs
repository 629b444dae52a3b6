// Stand-in for the host's transfer objects (Ident.Infrastructure.TransferObjects) and theme utilities.
using System;
using Ralsatra.ApplicationFramework.Foundation.Model;

namespace Ident.Infrastructure.TransferObjects
{
    /// <summary>A row of a grid where several rows can be selected.</summary>
    [Serializable]
    public class MultipleRowSelectionBehaviorTO : TransferObjectBase
    {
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
    }
}

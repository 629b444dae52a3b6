// Stand-in for the host's object model: what a worklist keeps from the TalriTro (sample preparation) result file it was imported
// from (Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.*), and the sample preparation run mode (Ident.ObjectModel.DataTypes).
using System;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.FourthLevel;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;

namespace Ident.ObjectModel.DataTypes
{
    /// <summary>How the sample preparation instrument ran its batches.</summary>
    public enum TalriTroRunMode
    {
        Normal,
        SingleBatch,
        MultiBatch
    }
}

namespace Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.ThirdLevel
{
    /// <summary>A sample preparation batch the worklist's samples came from.</summary>
    [Serializable]
    public class SamplePrepBatch
    {
        public SamplePrepBatch()
        {
            this.KitInformation = new RalsatraObservableList<TalriTroKitInformation>();
            this.Messages = new RalsatraObservableList<TalriTroMessage>();
        }

        public string BatchId { get; set; }

        public RalsatraObservableList<TalriTroKitInformation> KitInformation { get; private set; }

        public RalsatraObservableList<TalriTroMessage> Messages { get; private set; }

        public DateTime? StartBatchTime { get; set; }

        public DateTime? EndBatchTime { get; set; }

        public string UserNameOrdered { get; set; }

        public string UserNameStarted { get; set; }

        public TalriTroRunMode SPRunMode { get; set; }
    }

    /// <summary>A reagent kit loaded on the sample preparation instrument.</summary>
    [Serializable]
    public class SamplePrepLoadedKit
    {
        public DateTime? ExpiryDate { get; set; }

        public string LotNumber { get; set; }

        public string MaterialNumber { get; set; }

        public string ProductName { get; set; }

        public string KitRef { get; set; }

        public string KitBarcode { get; set; }
    }
}

namespace Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.FourthLevel
{
    /// <summary>A message the sample preparation instrument logged.</summary>
    [Serializable]
    public class TalriTroMessage
    {
        public string MessageText { get; set; }

        public int MessageId { get; set; }

        public string CommandName { get; set; }

        public DateTime? Timestamp { get; set; }
    }

    /// <summary>A kit used in a sample preparation batch.</summary>
    [Serializable]
    public class TalriTroKitInformation
    {
        public DateTime? ExpirationDate { get; set; }

        public string Homogeneity { get; set; }

        public string IdentNo { get; set; }

        public string LotNumber { get; set; }

        public string Name { get; set; }
    }

    /// <summary>A state change of a sample on the sample preparation instrument, with its reason.</summary>
    [Serializable]
    public class TalriTroStateHistoryItem
    {
        public string Reason { get; set; }

        public string ReasonCode { get; set; }
    }
}

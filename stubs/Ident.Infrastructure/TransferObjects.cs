// Stand-in for the host's transfer objects (Ident.Infrastructure.TransferObjects) and theme utilities.
using System;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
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

        public string PluginKey { get; set; }

        public int NumberOfSamples { get; set; }
    }

    [Serializable]
    public class WorklistAssayKitInformationTO : TransferObjectBase
    {
        public AssayProfileKey AssayProfileKey { get; set; }

        public string AssayProfileName { get; set; }

        public string PluginKey { get; set; }

        public string LotNumber { get; set; }

        public string MaterialNumber { get; set; }

        public DateTime? KitExpiryDate { get; set; }

        public WorklistAssayPluginData WorklistAssayPluginData { get; set; }

        /// <summary>The kit information of an assay just added to a worklist: empty.</summary>
        public static WorklistAssayKitInformationTO Create(AssayProfile assayProfile)
        {
            return new WorklistAssayKitInformationTO
            {
                AssayProfileKey = assayProfile.AssayProfileKey,
                AssayProfileName = assayProfile.Name,
                PluginKey = assayProfile.PluginKey
            };
        }

        /// <summary>The kit information a stored worklist assay holds.</summary>
        public static WorklistAssayKitInformationTO Create(WorklistAssay worklistAssay, AssayProfile assayProfile)
        {
            var to = Create(assayProfile);
            if (worklistAssay.AssayKit != null)
            {
                to.LotNumber = worklistAssay.AssayKit.LotNumber;
                to.MaterialNumber = worklistAssay.AssayKit.MaterialNumber;
                to.KitExpiryDate = worklistAssay.AssayKit.ExpiryDate;
            }

            to.WorklistAssayPluginData = worklistAssay.WorklistAssayPluginData;
            return to;
        }
    }
}

namespace Ident.Infrastructure.Utility
{
    /// <summary>What a default object name is made of.</summary>
    public class NameGeneratorTO
    {
        public string UserDefinedString { get; set; }

        public bool UseDate { get; set; }

        public bool UseTime { get; set; }

        public bool UseOperatorName { get; set; }

        public string OperatorName { get; set; }
    }

    /// <summary>Makes default names from the administrator's settings: the text, then date, time and operator, joined by '_'.</summary>
    public static class DefaultNameGenerator
    {
        public static string GenerateDefaultWorklistName(NameGeneratorTO parts)
        {
            var now = DateTime.Now;
            var values = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(parts.UserDefinedString))
            {
                values.Add(parts.UserDefinedString);
            }

            if (parts.UseDate)
            {
                values.Add(now.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
            }

            if (parts.UseTime)
            {
                values.Add(now.ToString("HH-mm-ss", System.Globalization.CultureInfo.InvariantCulture));
            }

            if (parts.UseOperatorName && !string.IsNullOrEmpty(parts.OperatorName))
            {
                values.Add(parts.OperatorName);
            }

            return string.Join("_", values);
        }
    }
}

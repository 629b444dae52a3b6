/*
 * Compile-time constants: C# copies their values into each calling assembly at build time, so
 * callers must be rebuilt when a value changes.
 */
namespace Ident.Setup.Services.WorklistImportExport.TalriTro
{
    /// <summary>
    /// Constants of the TalriTro result file: the values of an assay point's SampleType.
    /// </summary>
    public static class TalriTro
    {
        public const string SampleSampleType = "Sample";

        public const string NegativeControlSampleType = "NegativeControl";

        /// <summary>
        /// This value and NegInhibitionControl are two distinct strings, and a file may use either
        /// one.
        /// </summary>
        public const string NegInhControlSampleType = "NegInhControl";

        public const string ExtractionControlSampleType = "ExtractionControl";

        public const string CopyNumberControlSampleType = "CopyNumberControl";

        /// <summary>
        /// The constant's name is spelled differently from its value,
        /// "ReverseTranscriptionControl".
        /// </summary>
        public const string ReversetranscriptionSampleType = "ReverseTranscriptionControl";

        public const string NegInhibitionControlSampleType = "NegInhibitionControl";

        public const string PositiveControlSampleType = "PositiveControl";

        public const string CarryoverControlSampleType = "CarryoverControl";

        public const string CrossoverControlSampleType = "CrossoverControl";

        /// <summary>
        /// This value begins with "CrossoverControl", so a prefix test cannot tell the two apart;
        /// compare whole values.
        /// </summary>
        public const string CrossoverControlLongSampleType = "CrossoverControlLong";
    }
}

namespace Ident.Setup.Services.TalriTroSPImport
{
    /// <summary>
    /// The input of a TalriTro sample preparation import: the result file to read.
    /// </summary>
    public class TalriTroSPImportPayload
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TalriTroSPImportPayload"/> class.
        /// </summary>
        /// <param name="pathToImportFile">The path of the result file.</param>
        public TalriTroSPImportPayload(string pathToImportFile)
        {
            // The path is not checked here; the worker reports a null or blank path as an error.
            this.PathToImportFile = pathToImportFile;
        }

        /// <summary>
        /// Gets the path of the result file.
        /// </summary>
        public string PathToImportFile { get; private set; }
    }
}

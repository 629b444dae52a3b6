/*
 * Checks the setup module's resource accessors. A label property returns its resx text, an error
 * message key formatted through RalsatraMessage puts its argument into the text, and message keys
 * convert to their own resource names.
 */
using Ident.Setup.Resources;
using Ralsatra.ApplicationFramework.Internationalization;
using Xunit;

namespace Ident.Setup.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void LabelResolvesFromItsResx()
        {
            Assert.Equal("Test Position", Labels.Assays_AssayPosition_lbl);
        }

        [Fact]
        public void ErrorMessageGivesItsTextWithTheArgument()
        {
            string text = new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_InvalidContent_msg, "run_42.xml").ToString();

            Assert.Equal("The content of the TalriTro file 'run_42.xml' is invalid.", text);
        }

        [Fact]
        public void LabelsMessageKeysStandForTheirOwnResources()
        {
            // one getter from each piece of Labels.MessageKeys: _X fields, camelCase fields, the fields declared in Labels.MessageKeys.Fields.cs
            MessageKey[] keys = { Labels.MessageKeys.Assays_AssayPosition_lbl, Labels.MessageKeys.RunCheckWorkListName_lbl, Labels.MessageKeys.WorklistSelectionDataGridSamplesColumnHeader_lbl };
            string[] names = { "Assays_AssayPosition_lbl", "RunCheckWorkListName_lbl", "WorklistSelectionDataGridSamplesColumnHeader_lbl" };

            // Casting a MessageKey to string gives its resource name; the names are compared in
            // order with the array above.
            Assert.Equal(names, System.Array.ConvertAll(keys, key => (string)key));
            // Formatting a key with no arguments yields the same text as the matching Labels
            // property.
            Assert.Equal(Labels.RunCheckWorkListName_lbl, new RalsatraMessage(Labels.MessageKeys.RunCheckWorkListName_lbl).ToString());
        }
    }
}

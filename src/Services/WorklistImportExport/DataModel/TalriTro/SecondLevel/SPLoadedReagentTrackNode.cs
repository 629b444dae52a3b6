/*
 * Holds the SPLoadedKit entries of a TalriTro track in an observable list that is created once and
 * filled in place.
 */
using System.Xml.Serialization;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel
{
    public class SPLoadedReagentTrackNode
    {
        private readonly RalsatraObservableList<SPLoadedKitNode> spLoadedKitList;

        public SPLoadedReagentTrackNode()
        {
            this.spLoadedKitList = new RalsatraObservableList<SPLoadedKitNode>();
        }

        /// <summary>
        /// Each kit appears as a repeated SPLoadedKit element with no wrapper; the list has no
        /// setter, so it is filled in place.
        /// </summary>
        [XmlElement(ElementName = "SPLoadedKit")]
        public virtual RalsatraObservableList<SPLoadedKitNode> SPLoadedKitList
        {
            get
            {
                return spLoadedKitList;
            }
        }
    }
}

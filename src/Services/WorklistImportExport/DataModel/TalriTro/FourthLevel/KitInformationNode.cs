/*
 * Serializable node of the TalriTro data model that holds one kit's expiration date, homogeneity,
 * ident number, lot number and name, all as strings. Each setter stores the value and raises
 * PropertyChanged with the property's name, but only when the new string differs. Assigning the
 * same value again raises nothing.
 */
using System;
using Ralsatra.ApplicationFramework.Foundation.Model;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.FourthLevel
{
    [Serializable]
    public class KitInformationNode : ObjectModelBase
    {
        /// <summary>
        /// The expiration date is kept as raw text, and no date parsing happens here.
        /// </summary>
        private string expirationDate;
        private string homogeneity;
        private string identNo;
        private string lotNumber;
        private string name;

        public string ExpirationDate
        {
            get
            {
                return this.expirationDate;
            }
            set
            {
                // Strings are compared by value, so null to empty counts as a change and notifies.
                if (this.expirationDate != value)
                {
                    this.expirationDate = value;
                    // The name passed must match the property name exactly, or bindings to
                    // ExpirationDate do not refresh.
                    OnPropertyChanged("ExpirationDate");
                }
            }
        }

        public string Homogeneity
        {
            get
            {
                return this.homogeneity;
            }
            set
            {
                if (this.homogeneity != value)
                {
                    this.homogeneity = value;
                    OnPropertyChanged("Homogeneity");
                }
            }
        }

        public string IdentNo
        {
            get
            {
                return this.identNo;
            }
            set
            {
                if (this.identNo != value)
                {
                    this.identNo = value;
                    OnPropertyChanged("IdentNo");
                }
            }
        }

        public string LotNumber
        {
            get
            {
                return this.lotNumber;
            }
            set
            {
                if (this.lotNumber != value)
                {
                    this.lotNumber = value;
                    OnPropertyChanged("LotNumber");
                }
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
    }
}

/*
 * Describes one loaded kit by its product number, lot, name, reference, barcode and expiry date.
 * Setters call OnPropertyChanged only when the value changes. In XML, MaterialNumber is stored
 * under ProductID, and the other properties keep their own names.
 */
using System;
using System.Xml.Serialization;
using Ralsatra.ApplicationFramework.Foundation.Model;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel
{
    [Serializable]
    public class SPLoadedKitNode : ObjectModelBase
    {
        private string materialNumber;      //product id
        private string lotNumber;
        private string productName;
        private string kitRef;
        private string kitBarcode;
        private string expiryDate;

        public string ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                // This compares through the ExpiryDate getter rather than the field. The result is
                // the same, since the getter returns the field.
                if (ExpiryDate != value)
                {
                    expiryDate = value;
                    OnPropertyChanged("ExpiryDate");
                }
            }
        }

        /// <summary>
        /// Renaming this property keeps the XML unchanged. Changing ProductID changes which element
        /// is read and written.
        /// </summary>
        [XmlElement(ElementName = "ProductID")]
        public string MaterialNumber
        {
            get
            {
                return this.materialNumber;
            }
            set
            {
                if (materialNumber != value)
                {
                    materialNumber = value;
                    OnPropertyChanged("MaterialNumber");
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
                if (lotNumber != value)
                {
                    lotNumber = value;
                    OnPropertyChanged("LotNumber");
                }
            }
        }

        public string ProductName
        {
            get
            {
                return this.productName;
            }
            set
            {
                if (productName != value)
                {
                    productName = value;
                    OnPropertyChanged("ProductName");
                }
            }
        }

        public string KitRef
        {
            get
            {
                return kitRef;
            }
            set
            {
                if (kitRef != value)
                {
                    kitRef = value;
                    OnPropertyChanged("KitRef");
                }
            }
        }

        /// <summary>
        /// The barcode is kept as the raw text given. No format or length is checked.
        /// </summary>
        public string KitBarcode
        {
            get
            {
                return kitBarcode;
            }
            set
            {
                if (kitBarcode != value)
                {
                    kitBarcode = value;
                    OnPropertyChanged("KitBarcode");
                }
            }
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. No fields are set, so every
        /// string starts as null.
        /// </summary>
        public SPLoadedKitNode()
        {

        }
    }
}

/*
 * Contract for validating an assay kit's data. CheckBarcode returns ValidationResults and hands
 * back the material number, lot number and optional expiry date it finds through out parameters.
 * The other methods check one of these values at a time, some by assay profile name and some
 * against a profile given by id or object.
 */
using System;
using Ident.ObjectModel.Profiles.Assay;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Ident.Setup.Services
{
    public interface IBarcodeValidationService
    {
        ValidationResults CheckBarcode(string barcode, out string outMaterialNumber, out string outLotNumber, out DateTime? outExpiryDate);

        ValidationResults CheckKitExpiryDate(string assayProfileName, DateTime? expiryDate);

        ValidationResults CheckKitExpiryDate(string assayProfileName, DateTime? expiryDate, bool kitExpiryDateIsEmpty);

        ValidationResults CheckRalsatraLotNumber(string lotNumber);

        ValidationResults CheckLotNumber(string assayProfileName, string validLotNumber);

        ValidationResults CheckRalsatraMaterialNumber(string materialNumber, int assayProfileId);

        ValidationResults CheckMaterialNumber(string assayProfileName, string materialNumber, int assayProfileId);

        ValidationResults CheckMaterialNumber(string assayProfileName, string materialNumber, AssayProfile assayProfile);
    }
}

/*
 * Validates kit barcode scans and their separate parts (material number, lot number and expiry
 * date), returning Enterprise Library ValidationResults whose entries carry a
 * "GlobalResources:Error" or "GlobalResources:Warning" severity tag. CheckBarcode splits a barcode
 * into a 7-character material number, a 6-character date code and a trailing lot number, and turns
 * the date code into the last second of a day or month. The other Check methods validate those
 * same pieces one at a time. Severity mostly follows three worklist "require" flags and the
 * application mode, all read once in the constructor from the Unity container. Material number
 * checks compare against the assay profile's allowed kit material numbers, which are loaded
 * through a repository inside a unit of work.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ident.Infrastructure;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.ObjectModel.Profiles.Assay;
using static Ident.Setup.Resources.ErrorMessages;
using Microsoft.Practices.Composite.Events;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.Theme.Utility;

namespace Ident.Setup.Services
{
    // Infrastructure does not allow reference to EntLib validation result
    // So we need to add service methods to convert barcode from string to other types
    public class BarcodeValidationService : ServiceBase, IBarcodeValidationService
    {
        /// <summary>
        /// Source of Today for the expired-kit comparison in CheckKitExpiryDate.
        /// </summary>
        private readonly IDateTime _dateTime;
        /// <summary>
        /// These three flags are copied from the worklist settings at construction, so later
        /// setting changes are not seen by this instance; each one turns a missing or mismatching
        /// value from a warning into an error.
        /// </summary>
        private readonly bool _requireExpiryDate;
        private readonly bool _requireLotNumber;
        private readonly bool _requireMaterialNumber;
        /// <summary>
        /// Compared with ApplicationModes.UserDefinedTest to choose between the free-form rule set
        /// and the standard digit-based rule set for lot and material numbers.
        /// </summary>
        private readonly ApplicationMode _applicationMode;
        private const int MaterialNumberLength = 7;
        private const int UserDefinedMaterialNumberMaxLength = 40;
        private const int ExpiryDateLength = 6;
        private const int LotNumberMinLength = 4;
        private const int UserDefinedLotNumberMinLength = 1;
        private const int LotNumberMaxLength = 10;
        private const int UserDefinedLotNumberMaxLength = 40;
        /// <summary>
        /// The barcode window of 17 to 23 characters is 7 material characters plus 6 date
        /// characters plus a 4 to 10 character lot number.
        /// </summary>
        private const int BarcodeMinLength = 17;
        private const int BarcodeMaxLength = 23;
        private const string MaterialNumberRegex = @"^\d{7}$";
        private const string UserDefinedLotNumberRegex = @"^\w{1,40}$";
        private const string LotNumberRegex = @"^\d{4,10}$";
        private const string DigitsOnlyRegex = @"^\d*$";
        /// <summary>
        /// Keys attached to results, so results from a barcode scan can be told apart from
        /// kit-expiry results; CheckKitExpiryDate also uses the barcode key for expired dates when
        /// no profile name is given.
        /// </summary>
        private const string CheckBarcodeValidationName = @"CheckBarcode";
        private const string KitExpiryDateValidationName = @"KitExpiryDate";
        private IUnityContainer _container;

        /// <summary>
        /// Needs IWorklistSettingsService and ISessionController to be resolvable and a current
        /// session to exist; otherwise construction throws.
        /// </summary>
        public BarcodeValidationService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, IDateTime dateTime, IUnityContainer container)
            : base(eventAggregator, logger)
        {
            _dateTime = dateTime;
            // Container must be assigned before the Resolve calls below, which read through this
            // property.
            Container = container;
            var worklistSettingsService = Container.Resolve<IWorklistSettingsService>();
            _requireExpiryDate = worklistSettingsService.RequireExpiryDate;
            _requireLotNumber = worklistSettingsService.RequireLotNumber;
            _requireMaterialNumber = worklistSettingsService.RequireMaterialNumber;
            // The session mode is captured once, so a mode change after construction does not
            // switch rule sets.
            _applicationMode = Container.Resolve<ISessionController>().CurrentSession.Mode;
        }

        private IUnityContainer Container
        {
            get { return _container; }
            set { _container = value; }
        }

        /// <summary>
        /// Checks a barcode. 
        /// </summary>
        /// <param name="barcode">Barcode In the form of MaterialNumberExpiryDateLotNumber.</param>
        /// <param name="outMaterialNumber">Outputs the material number of the barcode. If the barcode has invalid characters or length the material number will be an empty string.</param>
        /// <param name="outLotNumber">Outputs the lot number of the barcode. If the barcode has invalid characters or length the lot number will be an empty string.</param>
        /// <param name="outExpiryDate">Outputs the expiry date of a valid barcode. If the barcode was not valid the expiry date will be null.</param>
        /// <returns>An empty ValidationResults if the barcode was valid; otherwise a ValidationResults containing the reason the barcode is invalid.</returns>
        [Tag("ServiceCall")]
        public ValidationResults CheckBarcode(string barcode, out string outMaterialNumber, out string outLotNumber, out DateTime? outExpiryDate)
        {
            // The outputs default to empty strings and a null date, and keep those values unless
            // the barcode reaches the parsing step.
            var validationResults = new ValidationResults();
            DateTime? expiryDate = null;
            string lotNumber = string.Empty;
            string materialNumber = string.Empty;

            if (string.IsNullOrWhiteSpace(barcode))
            {
                // An empty barcode is an error when any of the three require flags is set, and a
                // warning only when none of them is.
                var errorMessage = _requireExpiryDate || _requireLotNumber || _requireMaterialNumber ? "GlobalResources:Error" : "GlobalResources:Warning";
                var message = new RalsatraMessage(MessageKeys.ScanKitBarcode_BarcodeIsInvalid);
                validationResults.AddResult(new ValidationResult(message, null, CheckBarcodeValidationName, errorMessage, null));
            }
            else
            {
                // \w accepts letters, digits and underscore, so letters are allowed anywhere here,
                // including in the date code.
                var barcodeValidates = Regex.IsMatch(barcode, @"^\w*$");
                // A bad character set and a bad length produce the same single message; a
                // 16-character barcode, for example, gets one invalid-chars error and is not
                // parsed.
                if (!barcodeValidates || (barcode.Length < 17 || barcode.Length > 23))
                {
                    var message = new RalsatraMessage(MessageKeys.ScanKitBarcode_BarcodeHasInvalidChars_msg);
                    validationResults.AddResult(new ValidationResult(message, null, CheckBarcodeValidationName, "GlobalResources:Error", null));
                }

                // The length window guarantees that Substring(7, 6) and Substring(13) are in
                // range; for example, a 20-character barcode yields a 7-character lot number.
                if (barcode.Length >= 17 && barcode.Length <= 23 && barcodeValidates)
                {
                    // Parse expiry date
                    string date = barcode.Substring(7, 6);
                    // Material and lot number are assigned before the date is parsed, so both are
                    // still returned when only the date turns out to be invalid.
                    materialNumber = barcode.Substring(0, 7);
                    lotNumber = barcode.Substring(13);

                    try
                    {
                        // A date code that ends in F and has real month digits gives month
                        // precision; a code with FF in the month position falls to the
                        // day-precision branch and fails there.
                        if (date.EndsWith(@"F", StringComparison.Ordinal) && date.Substring(2, 2) != @"FF")
                        {
                            // The two year digits are prefixed with 20, so every parsed year lies
                            // in 2000 to 2099.
                            var year = int.Parse(@"20" + date.Substring(0, 2), CultureInfo.InvariantCulture);
                            var month = int.Parse(date.Substring(2, 2), CultureInfo.InvariantCulture);
                            var firstOfMonth = new DateTime(year, month, 1);
                            // Moving to the first of the next month and subtracting one second
                            // gives the month's last second; month 02 yields 23:59:59 on the 28th
                            // or 29th depending on the year.
                            firstOfMonth = firstOfMonth.AddMonths(1);
                            expiryDate = firstOfMonth.AddSeconds(-1);
                        }
                        else
                        {
                            // The YYMMDD code becomes 20YYMMDD and must be an exact calendar day;
                            // a day of 32 or any non-digit raises FormatException, which is caught
                            // below.
                            var firstOfMonth = DateTime.ParseExact(@"20" + date, "yyyyMMdd", CultureInfo.InvariantCulture);
                            // One day forward then one second back makes the expiry 23:59:59 of
                            // the coded day, so the kit stays valid for that whole day.
                            firstOfMonth = firstOfMonth.AddDays(1);
                            expiryDate = firstOfMonth.AddSeconds(-1);
                        }
                    }
                    catch (Exception ex) when (ex is FormatException || ex is ArgumentOutOfRangeException)
                    {
                        var message = new RalsatraMessage(MessageKeys.ScanKitBarcode_BarcodeHasInvalidDate_msg);
                        validationResults.AddResult(new ValidationResult(message, null, CheckBarcodeValidationName, "GlobalResources:Error", null));
                        expiryDate = null;
                    }
                }
            }

            outLotNumber = lotNumber;
            outExpiryDate = expiryDate;
            outMaterialNumber = materialNumber;
            return validationResults;
        }

        /// <summary>
        /// Checks Kit ExpiryDate.
        /// </summary>
        /// <param name="expiryDate">The expiry date to check.</param>
        /// <returns>An empty ValidationResults if the Kit Expiry Date was valid; a ValidationResults with errors otherwise.</returns>
        [Tag("ServiceCall")]
        public ValidationResults CheckKitExpiryDate(string assayProfileName, DateTime? expiryDate)
        {
            // Passing true means a missing date is an error or a warning purely according to the
            // RequireExpiryDate setting.
            return CheckKitExpiryDate(assayProfileName, expiryDate, true);
        }

        /// <summary>
        /// Checks Kit ExpiryDate.
        /// </summary>
        /// <param name="expiryDate">The expiry date to check.</param>
        /// <param name="kitExpiryDateIsEmpty">Indicates whether no value was entered for the Kit Expiry Date field in the Evotis.</param>
        /// <returns>An empty ValidationResults if the Kit Expiry Date was valid; a ValidationResults with errors otherwise.</returns>
        [Tag("ServiceCall")]
        public ValidationResults CheckKitExpiryDate(string assayProfileName, DateTime? expiryDate, bool kitExpiryDateIsEmpty)
        {
            ValidationResults validationResults;
            DateTime? date;

            validationResults = new ValidationResults();

            if (!expiryDate.HasValue)
            {
                var errorMessage = _requireExpiryDate ? "GlobalResources:Error" : "GlobalResources:Warning";
                // When a value was entered but produced no date, the missing date is always an
                // error, whatever the setting says.
                if (!kitExpiryDateIsEmpty)
                {
                    errorMessage = "GlobalResources:Error";
                }

                // With a blank profile name, a missing date yields no result at all.
                if (!string.IsNullOrWhiteSpace(assayProfileName))
                {
                    // Expiry date is required in the assay profile; a value was not specified in the Evotis.
                    var message = new RalsatraMessage(MessageKeys.WorklistEditorController_ExpiryDateRequired_val, assayProfileName);
                    validationResults.AddResult(new ValidationResult(message, null, KitExpiryDateValidationName, errorMessage, null));
                }

                // This can happen if it's an Evotis and the barcode fails (it will be prevalidated)
                // or if it is a legacy UI where the datepicker is empty (it will attempt to validate when LostFocus)
                return validationResults;
            }
            
            date = expiryDate.Value;            

            var today = _dateTime.Today;
            // Expiry values sit at 23:59:59, while Today is midnight, so a kit expiring today
            // passes and one that expired at 23:59:59 yesterday fails.
            if (date.HasValue && date.GetValueOrDefault() < today)
            {
                // Without a profile name the barcode message and the CheckBarcode key are used;
                // with a name, the worklist message and the KitExpiryDate key are used.
                if (string.IsNullOrWhiteSpace(assayProfileName))
                {
                    var message = new RalsatraMessage(MessageKeys.ScanKitBarcode_BarcodeDateExpired_msg, assayProfileName);
                    validationResults.AddResult(new ValidationResult(message, null, CheckBarcodeValidationName, _requireExpiryDate ? "GlobalResources:Error" : "GlobalResources:Warning", null));
                }
                else
                {
                    var errorMessageResult = _requireExpiryDate ? "GlobalResources:Error" : "GlobalResources:Warning";
                    var message = new RalsatraMessage(MessageKeys.WorklistEditorController_WorklistContainsExpiredAssayKit_val, assayProfileName);
                    validationResults.AddResult(new ValidationResult(message, null, KitExpiryDateValidationName, errorMessageResult, null));
                }
            }

            return validationResults;
        }

        /// <summary>
        /// Checks the ralsatra lotNumber.
        /// </summary>
        /// <param name="lotNumber">The lot number.</param>
        /// <returns>An empty ValidationResults if the ralsatraLotNumber was valid; a ValidationResults with errors otherwise.</returns>
        [Tag("ServiceCall")]
        public ValidationResults CheckRalsatraLotNumber(string lotNumber)
        {
            var validationResults = new ValidationResults();

            // Only digits are accepted, with no length bound; null or empty input is an error.
            if ((string.IsNullOrEmpty(lotNumber) || !Regex.IsMatch(lotNumber, @"^\d*$")))
            {
                validationResults.AddResult(CreateLotNumberValidationResult(new RalsatraMessage(MessageKeys.ScanKitBarcode_BarcodeLotNumberHasInvalidChars_msg)));
            }

            return validationResults;
        }

        /// <summary>
        /// Checks the lotNumber.
        /// </summary>
        /// <param name="assayProfileName">Name of the assay profile.</param>
        /// <param name="validLotNumber">The lot number.</param>
        /// <returns>An empty ValidationResults if the lotNumber was valid; a ValidationResults with errors otherwise.</returns>
        [Tag("ServiceCall")]
        public ValidationResults CheckLotNumber(string assayProfileName, string validLotNumber)
        {
            ValidationResults validationResults = new ValidationResults();

            // In user-defined mode a lot number of 1 to 40 characters of any kind passes; in
            // standard mode it must be 4 to 10 digits.
            if (_applicationMode == ApplicationModes.UserDefinedTest)
            {
                validationResults.AddAllResults(InnerCheckLotNumber(assayProfileName, validLotNumber, UserDefinedLotNumberMinLength, UserDefinedLotNumberMaxLength, null, new RalsatraMessage(MessageKeys.AssaysView_LotNumberMustBeMax40AlphaChars_msg, assayProfileName), string.Empty, null));
            }
            else
            {
                // All three standard failure messages are identical, so the duplicate removal in
                // InnerCheckLotNumber leaves at most one of them.
                validationResults.AddAllResults(InnerCheckLotNumber(assayProfileName, validLotNumber, LotNumberMinLength, LotNumberMaxLength, new RalsatraMessage(MessageKeys.AssaysView_InvalidLotNumber, assayProfileName), new RalsatraMessage(MessageKeys.AssaysView_InvalidLotNumber, assayProfileName), @"^\d*$", new RalsatraMessage(MessageKeys.AssaysView_InvalidLotNumber, assayProfileName)));
            }

            return validationResults;
        }

        /// <summary>
        /// Checks the ralsatra material number.
        /// </summary>
        /// <param name="materialNumber">The material number.</param>
        /// <param name="assayProfileId">The assay profile id.</param>
        /// <returns>An empty ValidationResults if the ralsatraMaterialNumber is valid; a ValidationResults with errors otherwise.</returns>
        [Tag("ServiceCall")]
        public ValidationResults CheckRalsatraMaterialNumber(string materialNumber, int assayProfileId)
        {
            var validationResults = new ValidationResults();
            IList<string> allowedMaterialNumbers;

            // Invalid characters are always an error and return early, so the repository is not
            // queried for such input.
            if (string.IsNullOrEmpty(materialNumber) || !Regex.IsMatch(materialNumber, @"^\w*$"))
            {
                validationResults.AddResult(CreateMaterialNumberValidationResult(new RalsatraMessage(MessageKeys.ScanKitBarcode_MaterialNumberHasInvalidChars_msg)));
                return validationResults;
            }

            // Loads the profile by id; a non-empty list is checked for membership, and an empty
            // list only produces a warning.
            allowedMaterialNumbers = GetAllowedMaterialNumbers(assayProfileId);
            if (allowedMaterialNumbers.Count > 0)
            {
                if (!allowedMaterialNumbers.Contains(materialNumber))
                {
                    // Not being in the allowed list is an error when material numbers are
                    // required, and a warning otherwise.
                    validationResults.AddResult(CreateMaterialNumberValidationResult(new RalsatraMessage(MessageKeys.ScanKitBarcode_MaterialNumberNotInAssayMaterialNumbers_msg), _requireMaterialNumber));
                }
            }
            else
            {
                validationResults.AddResult(CreateMaterialNumberValidationResult(new RalsatraMessage(MessageKeys.ScanKitBarcode_AssayMaterialNumbersAreEmpty_msg), false));
            }

            return validationResults;
        }

        /// <summary>
        /// Checks the topMaterialNumber.
        /// </summary>
        /// <param name="assayProfileName">Name of the assay profile.</param>
        /// <param name="materialNumber">The material number.</param>
        /// <param name="assayProfileId">The assay profile id.</param>
        /// <returns>An empty ValidationResults if the topMaterialNumber is valid; a ValidationResults with errors otherwise.</returns>
        [Tag("ServiceCall")]
        public ValidationResults CheckMaterialNumber(string assayProfileName, string materialNumber, int assayProfileId)
        {
            // Loads the profile in its own unit of work and then runs the same checks as the
            // overload that takes a profile.
            var assayProfile = ResolveAssayProfile(assayProfileId);

            return CheckMaterialNumber(assayProfileName, materialNumber, assayProfile);
        }

        /// <summary>
        /// Checks the topMaterialNumber.
        /// </summary>
        /// <param name="assayProfileName">Name of the assay profile.</param>
        /// <param name="materialNumber">The material number.</param>
        /// <param name="assayProfile">The assay profile.</param>
        /// <returns>An empty ValidationResults if the topMaterialNumber is valid; a ValidationResults with errors otherwise.</returns>
        [Tag("ServiceCall")]
        public ValidationResults CheckMaterialNumber(string assayProfileName, string materialNumber, AssayProfile assayProfile)
        {
            var validationResults = new ValidationResults();

            // User-defined mode allows up to 40 characters of any kind; standard mode checks only
            // word characters and membership, because it passes no length message.
            if (_applicationMode == ApplicationModes.UserDefinedTest)
            {
                validationResults.AddAllResults(InnerCheckMaterialNumber(assayProfileName, materialNumber, assayProfile, UserDefinedMaterialNumberMaxLength, new RalsatraMessage(MessageKeys.AssaysView_MaterialNumberMustBeMax40AlphaChars_msg, assayProfileName), string.Empty, null));
            }
            else
            {
                validationResults.AddAllResults(InnerCheckMaterialNumber(assayProfileName, materialNumber, assayProfile, MaterialNumberLength, null, @"^\w*$", new RalsatraMessage(MessageKeys.AssaysView_MaterialNumberMustContain7Digits_msg, assayProfileName)));
            }

            return validationResults;
        }

        /// <summary>
        /// Collects every failing rule for the given bounds and regex, then removes results that
        /// share the same message before returning them.
        /// </summary>
        private IEnumerable<ValidationResult> InnerCheckLotNumber(string assayProfileName, string lotNumber, int minLength, int maxLength, RalsatraMessageBase minLengthExceededMessage, RalsatraMessageBase maxLengthExceededMessage, string allowedCharsRegEx, RalsatraMessageBase allowedCharsMessage)
        {
            ValidationResults initialValidationResults = new ValidationResults();

            // An empty lot number yields only the required message, with its severity taken from
            // the RequireLotNumber flag; no length or character checks run.
            if (string.IsNullOrEmpty(lotNumber))
            {
                initialValidationResults.AddResult(CreateLotNumberValidationResult(new RalsatraMessage(MessageKeys.WorklistEditorController_KitLotNumberRequired_val, assayProfileName), _requireLotNumber));
            }
            else
            {
                // A null minimum-length message is safe in user-defined mode, because the minimum
                // there is 1 and empty input has already been handled.
                if (lotNumber.Length < minLength)
                {
                    initialValidationResults.AddResult(CreateLotNumberValidationResult(minLengthExceededMessage));
                }

                if (lotNumber.Length > maxLength)
                {
                    initialValidationResults.AddResult(CreateLotNumberValidationResult(maxLengthExceededMessage));
                }

                // An empty pattern matches every input, so user-defined mode never reaches the
                // allowed-chars message.
                if (!Regex.IsMatch(lotNumber, allowedCharsRegEx))
                {
                    initialValidationResults.AddResult(CreateLotNumberValidationResult(allowedCharsMessage));
                }
            }

            // delete duplicate
            var validationResults = new ValidationResults();
            // Keeps the first result for each MessageWithId in order; for example, "12a" in
            // standard mode fails both the length and the digit checks and ends with a single
            // result.
            foreach (var result in initialValidationResults)
            {
                if (validationResults.Where(vem => vem.ConvertToMessageItem().MessageWithId ==
                                                   result.ConvertToMessageItem().MessageWithId).Count() == 0)
                    validationResults.AddResult(result);
            }

            return validationResults;
        }

        /// <summary>
        /// Runs the length, character and allowed-list checks independently, so one material number
        /// can collect several results.
        /// </summary>
        private IEnumerable<ValidationResult> InnerCheckMaterialNumber(string assayProfileName, string materialNumber, AssayProfile assayProfile, int maxLength, RalsatraMessageBase lengthExceededMessage, string allowedCharsRegEx, RalsatraMessageBase allowedCharsMessage)
        {
            var validationResults = new ValidationResults();
            // A null profile would throw here, because the list is built from its
            // AllowedKitMaterialNumbers.
            IList<string> allowedMaterialNumbers = GetAllowedMaterialNumbers(assayProfile);

            if (string.IsNullOrEmpty(materialNumber))
            {
                // An empty material number is reported only when the profile lists allowed numbers
                // or the value is required, and it is an error only when required.
                if (allowedMaterialNumbers.Count > 0 || _requireMaterialNumber)
                {
                    validationResults.AddResult(CreateMaterialNumberValidationResult(new RalsatraMessage(MessageKeys.ScanKitBarcode_MaterialNumberNotProvided_msg, assayProfileName), _requireMaterialNumber));
                }

                return validationResults;
            }

            // The length check runs only when a length message is supplied.
            if (lengthExceededMessage != null && materialNumber.Length > maxLength)
            {
                validationResults.AddResult(CreateMaterialNumberValidationResult(lengthExceededMessage));
            }

            if (!Regex.IsMatch(materialNumber, allowedCharsRegEx))
            {
                validationResults.AddResult(CreateMaterialNumberValidationResult(allowedCharsMessage));
            }

            // An empty allowed list is always only a warning; otherwise membership is tested with
            // the case-sensitive string equality that List.Contains uses.
            if (allowedMaterialNumbers.Count == 0)
            {
                validationResults.AddResult(CreateMaterialNumberValidationResult(new RalsatraMessage(MessageKeys.AssaysView_AssayMaterialNumbersAreEmpty_msg, assayProfileName), false));
            }
            else if (!allowedMaterialNumbers.Contains(materialNumber))
            {
                validationResults.AddResult(CreateMaterialNumberValidationResult(new RalsatraMessage(MessageKeys.AssaysView_MaterialNumberNotInAssayMaterialNumbers_msg, assayProfileName), _requireMaterialNumber));
            }

            return validationResults;
        }

        /// <summary>
        /// Creates a validation result for an invalid Material Number.
        /// </summary>
        private static ValidationResult CreateMaterialNumberValidationResult(RalsatraMessageBase message, bool? verifyMaterialNumberRequired = null)
        {
            return CreateValidationResult(message, @"VerifyMaterialNumberRequired", verifyMaterialNumberRequired);
        }

        /// <summary>
        /// Creates a validation result for an invalid Lot Number.
        /// </summary>
        private static ValidationResult CreateLotNumberValidationResult(RalsatraMessageBase message, bool? verifyLotNumberRequired = null)
        {
            return CreateValidationResult(message, @"VerifyLotNumberRequired", verifyLotNumberRequired);
        }

        /// <summary>
        /// A null or true verifyRequired gives "GlobalResources:Error", and false gives
        /// "GlobalResources:Warning"; the key and the severity tag are the third and fourth
        /// constructor arguments.
        /// </summary>
        private static ValidationResult CreateValidationResult(RalsatraMessageBase message, string key, bool? verifyRequired = null)
        {
            return new ValidationResult(message, null, key, !verifyRequired.HasValue || verifyRequired.Value ? "GlobalResources:Error" : "GlobalResources:Warning", null);
        }

        /// <summary>
        /// The numbers are copied into a new list while the unit of work is open, so the returned
        /// list can be used after it is disposed.
        /// </summary>
        private IList<string> GetAllowedMaterialNumbers(int assayProfileId)
        {
            var allowedMaterialNumbers = new List<string>();
            var assayProfileRepository = Container.Resolve<IAssayProfileRepository>();
            using (var unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var assayProfile = assayProfileRepository.GetById(assayProfileId);
                allowedMaterialNumbers.AddRange(GetAllowedMaterialNumbers(assayProfile));
            }

            return allowedMaterialNumbers;
        }

        private AssayProfile ResolveAssayProfile(int assayProfileId)
        {
            AssayProfile assayProfile;
            var assayProfileRepository = Container.Resolve<IAssayProfileRepository>();
            using (var unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                assayProfile = assayProfileRepository.GetById(assayProfileId);
                // Enumerates the allowed kit material numbers while the unit of work is still
                // open; the count itself is discarded.
                var allowedKitMaterialNumbers = assayProfile.AllowedKitMaterialNumbers.Count();
            }

            return assayProfile;
        }

        private static IList<string> GetAllowedMaterialNumbers(AssayProfile assayProfile)
        {
            // Projects each allowed kit entry to its MaterialNumber string, keeping its order and
            // any duplicates.
            return assayProfile.AllowedKitMaterialNumbers.Select(allowedKitMaterialNumber =>
                                                                 allowedKitMaterialNumber.MaterialNumber).ToList();
        }
    }
}

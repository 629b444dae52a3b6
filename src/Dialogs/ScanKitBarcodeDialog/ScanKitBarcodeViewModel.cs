/*
 * View model for the modal kit barcode dialog that re-validates on every change to KitBarcode.
 * CheckBarcode asks the resolved IBarcodeValidationService to parse the barcode into a material
 * number, lot number and expiry date, optionally runs more checks on those parts, and turns every
 * result into a message item. ShowDialog must be called before any barcode is set, because it
 * resolves the service that CheckBarcode uses. Initialize supplies the assay profile id for the
 * material-number check. IsBarcodeValid is true only when no Error- or Warning-tagged result
 * exists, and it drives the enabled state of ApplyCommand and the view's Enter handling.
 */
using System.Linq;
using System.Windows;
using Ident.Setup.Services;
using Ident.Infrastructure.Interfaces;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.Theme.Utility;
using System;

namespace Ident.Setup.Dialogs.ScanKitBarcodeDialog
{
    public class ScanKitBarcodeViewModel : ModalDialogViewModelBase, IScanKitBarcodeViewModel
    {
        #region Ctor

        public ScanKitBarcodeViewModel(IUnityContainer container, IDispatcher dispatcher, IComponentDispatcher componentDispatcher)
            : base(container, dispatcher, componentDispatcher)
        {
            // ApplyCommand has to exist before IsBarcodeValid first changes, because that setter's
            // ReevaluateCommandsCanExecute raises CanExecuteChanged on it.
            this.CreateLocalCommands();

            // The collection is created once and afterwards only cleared and refilled, so bindings
            // to ValidationErrorMessages keep seeing the same instance.
            this.validationErrorMessages = new RalsatraObservableCollection<MessageItem>();

            this.DisplayName = "GlobalResources:Birth_plus_date_last_name_and_optional_middle_name";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes the specified assay profile identifier.
        /// </summary>
        /// <param name="theAssayProfileId">The assay profile identifier.</param>
        public void Initialize(int theAssayProfileId)
        {
            // The id is only stored here. CheckBarcode passes it to the material-number check, so
            // it should be set before a barcode is entered; a barcode that was already checked is
            // not checked again.
            this.assayProfileId = theAssayProfileId;
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <returns></returns>
        public MessageBoxResult ShowDialog()
        {
            // The service is resolved on each show, before KitBarcode is reset below, because that
            // reset runs CheckBarcode against this field.
            this.barcodeValidationService = this.Container.Resolve<IBarcodeValidationService>();

            // When the previous value was not empty, resetting runs CheckBarcode on "" and
            // overwrites the parsed fields and messages from the last use. When it was already
            // empty, the setter does nothing.
            this.KitBarcode = string.Empty;

            return this.ShowModal();
        }

        public MessageBoxResult ShowDialog(bool verifyOnlyMaterialNumberVisible)
        {
            // Set before the reset below so that the check it triggers already uses the chosen
            // mode.
            this.IsOnlyMaterialNumberVisible = verifyOnlyMaterialNumberVisible;
            this.barcodeValidationService = this.Container.Resolve<IBarcodeValidationService>();

            this.KitBarcode = string.Empty;

            return this.ShowModal();
        }

        /// <summary>
        /// Closes without looking at the result value, and the can-execute override below never
        /// blocks closing.
        /// </summary>
        protected override void OnCloseCommandExecute(MessageBoxResult result)
        {
            Close();
        }

        protected override bool OnCloseCommandCanExecute(System.Windows.MessageBoxResult result)
        {
            return true;
        }

        protected override bool IsValidationActive()
        {
            return true;
        }
        #endregion

        #region IScanBarcodeViewModel Members

        /// <summary>
        /// Gets or sets the kit barcode.
        /// </summary>
        /// <value>The kit barcode.</value>
        public string KitBarcode
        {
            get
            {
                return this.kitBarcode;
            }

            set
            {
                // Only a real change stores, notifies and re-validates; assigning the same string
                // again does nothing.
                if (this.kitBarcode != value)
                {
                    this.kitBarcode = value;
                    this.OnPropertyChanged("KitBarcode");
                    // Validation runs synchronously on every change, so each keystroke or scanned
                    // character triggers a full pass through the service.
                    CheckBarcode();
                }
            }
        }

        /// <summary>
        /// Gets the kit expiry date.
        /// </summary>
        /// <value>The kit expiry date.</value>
        public string KitExpiryDate
        {
            get
            {
                return this.kitExpiryDate;
            }
            protected set
            {
                if (this.kitExpiryDate != value)
                {
                    this.kitExpiryDate = value;
                    this.OnPropertyChanged("KitExpiryDate");
                }
            }
        }

        /// <summary>
        /// Gets the kit expiry date as date time.
        /// </summary>
        /// <value>The kit expiry date as date time.</value>
        public DateTime? KitExpiryDateAsDateTime
        {
            get
            {
                return this.kitExpiryDateAsDateTime;
            }
            protected set
            {
                if (this.kitExpiryDateAsDateTime != value)
                {
                    this.kitExpiryDateAsDateTime = value;
                    this.OnPropertyChanged("KitExpiryDateAsDateTime");
                }
            }
        }

        /// <summary>
        /// Gets the kit lot number.
        /// </summary>
        /// <value>The kit lot number.</value>
        public string KitLotNumber
        {
            get
            {
                return this.kitLotNumber;
            }
            protected set
            {
                if (this.kitLotNumber != value)
                {
                    this.kitLotNumber = value;
                    this.OnPropertyChanged("KitLotNumber");
                }
            }
        }

        /// <summary>
        /// Gets the kit material number.
        /// </summary>
        /// <value>The kit material number.</value>
        public string MaterialNumber
        {
            // There is no setter. The value changes only through the out parameter in
            // CheckBarcode, which writes the field directly.
            get
            {
                return this.materialNumber;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is barcode valid.
        /// </summary>
        /// <value>
        /// true if this instance is barcode valid; otherwise, false.
        /// </value>
        public bool IsBarcodeValid
        {
            get
            {
                return this.isBarcodeValid;
            }
            protected set
            {
                if (this.isBarcodeValid != value)
                {
                    this.isBarcodeValid = value;
                    this.OnPropertyChanged("IsBarcodeValid");
                    // Re-raising can-execute here keeps ApplyCommand's enabled state matched to
                    // validity whenever the flag actually flips.
                    ReevaluateCommandsCanExecute();
                }
            }
        }

        public bool IsOnlyMaterialNumberVisible
        {

            get
            {
                return this.isOnlyMaterialNumberVisible;
            }
            // Raises no PropertyChanged. The value only decides which follow-up checks
            // CheckBarcode runs.
            set
            {
                this.isOnlyMaterialNumberVisible = value;

            }
        }



        /// <summary>
        /// Gets the validation error messages.
        /// </summary>
        /// <value>The validation error messages.</value>
        public RalsatraObservableCollection<MessageItem> ValidationErrorMessages
        {
            get
            {
                return this.validationErrorMessages;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Checks the barcode.
        /// </summary>
        private void CheckBarcode()
        {
            // Resetting first means that if the service throws further down, the dialog is left
            // invalid with an empty message list rather than showing stale results.
            this.validationErrorMessages.Clear();
            this.numberOfValidationErrors = 0;
            this.IsBarcodeValid = false;

            ValidationResults validationResults = new ValidationResults();
            // The out arguments write straight into the backing fields and skip the property
            // setters, so no notifications are raised here. Values from the previous barcode are
            // overwritten even when parsing fails.
            ValidationResults results = this.barcodeValidationService.CheckBarcode(this.KitBarcode, out this.materialNumber, out this.kitLotNumber, out this.kitExpiryDateAsDateTime);
            validationResults.AddAllResults(results);

            // When the flag is true, only the parse results count, and the material, expiry and
            // lot checks are skipped.
            if (!IsOnlyMaterialNumberVisible)
            {
                // Each follow-up check runs only for a part the parse produced. For example, a
                // barcode that yields a material number but no lot gets the material check and no
                // lot check.
                if (!string.IsNullOrEmpty(this.MaterialNumber))
                {
                    results = this.barcodeValidationService.CheckRalsatraMaterialNumber(this.MaterialNumber, this.assayProfileId);
                    validationResults.AddAllResults(results);
                }

                if (this.kitExpiryDateAsDateTime.HasValue)
                {
                    results = this.barcodeValidationService.CheckKitExpiryDate(string.Empty, this.kitExpiryDateAsDateTime);
                    validationResults.AddAllResults(results);
                }

                if (!string.IsNullOrEmpty(this.kitLotNumber))
                {
                    results = this.barcodeValidationService.CheckRalsatraLotNumber(this.kitLotNumber);
                    validationResults.AddAllResults(results);
                }
            }

            // Every result is listed for display, whatever its tag, including tags that do not
            // count as errors below.
            foreach (ValidationResult result in validationResults)
            {
                AddValidationResultToErrorWarningBox(result);
            }

            // Only Error and Warning tags count. For example, one error and two warnings give 3
            // and the barcode is invalid, while a single result with any other tag gives 0 and it
            // stays valid.
            int errors = validationResults.Where(res => res.Tag == "GlobalResources:Error").Count();
            int warnings = validationResults.Where(res => res.Tag == "GlobalResources:Warning").Count();
            this.numberOfValidationErrors = errors + warnings;

            if (this.kitExpiryDateAsDateTime == null)
            {
                this.KitExpiryDate = string.Empty;
            }
            else
            {
                // The date text uses the current culture's short date format.
                this.KitExpiryDate = this.kitExpiryDateAsDateTime.Value.ToShortDateString();
            }

            // The results go to the base only when at least one counted problem exists; otherwise
            // null is passed.
            this.SetExternalValidationResult(this, numberOfValidationErrors > 0 ? validationResults : null);
            // Needed because the lot number was written through the out parameter and not through
            // its setter.
            this.OnPropertyChanged("KitLotNumber");
            this.OnPropertyChanged("ValidationErrorMessages");
            // IsBarcodeValid was forced to false at the start, so this setter fires and
            // re-evaluates commands only when the result is valid. The explicit notification after
            // it also covers the case where the flag stays false.
            this.IsBarcodeValid = (this.numberOfValidationErrors == 0);
            this.OnPropertyChanged("IsBarcodeValid");
        }
        #endregion

        #region local Commands

        /// <summary>
        /// Creates the local commands.
        /// </summary>
        private void CreateLocalCommands()
        {
            // The can-execute delegate reads IsBarcodeValid, so Apply is enabled only after a
            // check finds no counted problems.
            this.ApplyCommand = new RalsatraCommand(this, this.OnApplyCommand, this.OnApplyCommandCanExecute);
        }

        /// <summary>
        /// Reevaluates the commands can execute.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
            this.ApplyCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region command - Apply

        /// <summary>
        /// Gets the command <see cref="ApplyCommand"/>.
        /// </summary>
        /// <value>The command.</value>
        public RalsatraCommand ApplyCommand { get; private set; }

        /// <summary>
        /// Executes the apply command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void OnApplyCommand(EmptyCommandArgument parameter)
        {
            // Apply closes the dialog with OK through the inherited CloseCommand.
            CloseCommand.Execute(System.Windows.MessageBoxResult.OK);
        }

        /// <summary>
        /// Determines whether this instance [can execute apply command] the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        private bool OnApplyCommandCanExecute(EmptyCommandArgument parameter)
        {
            return this.IsBarcodeValid;
        }
        #endregion

        #region Fields & Properties

        private string kitBarcode;
        private string kitExpiryDate;
        private DateTime? kitExpiryDateAsDateTime;
        private string kitLotNumber;
        private string materialNumber;
        private int assayProfileId;
        /// <summary>
        /// Count of Error- and Warning-tagged results from the last CheckBarcode; zero means valid.
        /// </summary>
        private int numberOfValidationErrors;
        private bool isBarcodeValid;
        private bool isOnlyMaterialNumberVisible;
        /// <summary>
        /// Null until ShowDialog runs, so setting KitBarcode before that fails inside CheckBarcode.
        /// </summary>
        private IBarcodeValidationService barcodeValidationService;
        private RalsatraObservableCollection<MessageItem> validationErrorMessages;
        #endregion

        /// <summary>
        /// Add a validation result to ErrorWarning Box
        /// </summary>
        /// <param name="result"></param>
        private void AddValidationResultToErrorWarningBox(ValidationResult result)
        {
            // Each result is converted into one message item and appended, so the list order
            // follows the order of the results.
            MessageItem messageItem = ValidationResultConverter.ConvertToMessageItem(result);
            this.validationErrorMessages.Add(messageItem);
        }
    }
}

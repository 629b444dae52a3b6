using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Ident.ObjectModel;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Reporting.WinForms;
using Ralsatra.ApplicationFramework.Foundation;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.ApplicationFramework.Presentation.Services;


namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    #region IWorklistView Region
    /// <summary>
    /// Interaction logic for WorklistView.xaml
    /// </summary>
    public partial class WorklistView : MitavikViewBase, IWorklistView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorklistView"/> class.
        /// </summary>
        public WorklistView()
        {
            this.InitializeComponent();
            // Only height changes lead to a resize (see OnSizeChanged). Expander heights are set
            // explicitly and have to be recomputed when the window is resized.
            this.SizeChanged += this.OnSizeChanged;
        }
        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// A view model of another type throws InvalidCastException here. A null ViewModel gives
        /// null, which the handlers check for.
        /// </summary>
        private WorklistViewModel WorklistViewModel
        {
            get { return (WorklistViewModel)this.ViewModel;}
        }

        /// <summary>
        /// When the manual worklist collapses and the automatic expander is visible, the automatic
        /// one is expanded, so one of the two stays open.
        /// </summary>
        private void ManualCollapsed(object sender, RoutedEventArgs args)
        {
            if(this.WorklistViewModel == null) {
                return;
            }

            if(this.WorklistViewModel.AutomaticWorklistExpansionState == false
                && this.WorklistViewModel.IsAutomaticWorklistExpanderVisible)
            {
                this.WorklistViewModel.AutomaticWorklistExpansionState = true;
            }

            this.ResizeExpanders();
        }

        /// <summary>
        /// Event called when automatic worklist is collapsed
        /// </summary>
        private void AutomaticCollapsed(object sender, RoutedEventArgs args)
        {
            if(this.WorklistViewModel == null) {
                return;
            }

            // No visibility check is made here: the manual worklist is expanded again whenever the
            // automatic one collapses.
            if(this.WorklistViewModel.ManualWorklistExpansionState == false)
            {
                this.WorklistViewModel.ManualWorklistExpansionState = true;
            }
            this.ResizeExpanders();
        }

        /// <summary>
        /// Event called when a worklist is expanded
        /// </summary>
        private void Expand(object sender, RoutedEventArgs args)
        {
            this.ResizeExpanders();
        }

        /// <summary>
        /// Event called when the size of expanders change 
        /// </summary>
        private void ExpanderSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.ResizeExpanders();
            this.ResizeManualWorklistHeight();
        }

        /// <summary>
        /// Event called when manual worklist is loaded
        /// Resizing required when manual worklist is loaded initially to accomodate the tab header
        /// </summary>
        private void ManualWorklistLoaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Primitives.ToggleButton header = null;
            // If no ToggleButton named ExpanderHeader is found below the sender, header stays null
            // and only the height adjustment runs.
            header = this.FindChild<System.Windows.Controls.Primitives.ToggleButton>(sender as System.Windows.DependencyObject, "ExpanderHeader");

            // With the automatic worklist hidden, the toggle header is disabled so the manual
            // worklist, the only one shown, cannot be collapsed.
            if(header != null && this.WorklistViewModel.IsAutomaticWorklistExpanderVisible == false)
            {
                header.IsEnabled = false;
            }
            else if(header != null)
            {
                header.IsEnabled = true;
            }
            this.ResizeManualWorklistHeight();
        }
        /// <summary>
        /// Event called when the size of the control changes. This is required when user resizes the screen.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs args)
        {
            if(args.HeightChanged)
            {
                this.ResizeExpanders();
            }
        }

        /// <summary>
        /// Resizes expanders within the view
        /// </summary>
        /// <remarks>
        /// When the window is resized, the internal grids/controls do not get refreshed automatically. 
        /// This code needs to be in place to resize the controls depending on the expansion state
        /// </remarks>
        private void ResizeExpanders()
        {
            if(this.Manual_Worklist == null || this.Automatic_Worklist == null || this.WorklistViewModel == null) {
                return;
            }

            // One height is computed for both expanders. It is already halved when both are
            // expanded.
            double height = CalculateHeight();

            if(this.WorklistViewModel.ManualWorklistExpansionState == true)
            {
                var manualContent = this.Manual_Worklist.Content as System.Windows.Controls.ContentControl;
                // Returning here also skips the automatic expander, so it is then not resized in
                // this pass.
                if(manualContent == null) {
                    return;
                }

                // Setting both Height and MaxHeight pins the content to exactly this size, so it
                // cannot grow past the computed share.
                manualContent.Height = height;
                manualContent.MaxHeight = height;
            }

            if(this.WorklistViewModel.AutomaticWorklistExpansionState == true)
            {
                var automaticContent = this.Automatic_Worklist.Content as System.Windows.Controls.ContentControl;
                if(automaticContent == null) {
                    return;
                }

                automaticContent.Height = height;
                automaticContent.MaxHeight = height;
            }
        }

        /// <summary>
        /// Calculates new height to be set for the controls depending on their expansion state
        /// </summary>
        private double CalculateHeight()
        {
            // Example: ActualHeight 600 gives 600 - 34 - 34 - 6 = 526. With one expander expanded
            // that is 518. With both it is 510, and each gets 255.
            var availableHeight = this.DockPanelForWorklistContent.ActualHeight;
            availableHeight -= 34;  // Worklist Header

            availableHeight -= 34; // Each expander when collapsed is of 34px height - so remove this from available height
            availableHeight -= 6;
            if(this.WorklistViewModel.ManualWorklistExpansionState == true)
            {
                availableHeight -= 8;
            }

            if(this.WorklistViewModel.AutomaticWorklistExpansionState == true)
            {
                availableHeight -= 8;
            }

            // A panel smaller than the fixed deductions, for example one not yet laid out with
            // ActualHeight 0, yields 0 instead of a negative height.
            if(availableHeight < 0)
            {
                return 0;
            }

            // The halving comes after the clamp, so the result is never negative.
            if(this.WorklistViewModel.ManualWorklistExpansionState == true
                && this.WorklistViewModel.AutomaticWorklistExpansionState == true)
            {
                // Both expanders expanded; divide the height by 2 so that for both expanders
                return availableHeight / 2;
            }
            return availableHeight;
        }

        /// <summary>
        /// Resize the manual worklist height if the automatic worklist is hidden
        /// </summary>
        private void ResizeManualWorklistHeight()
        {
            // This only applies while the automatic worklist is hidden. Example: ActualHeight 600
            // gives 600 - 17 - 17 = 566, and 558 after the further 8.
            if(this.WorklistViewModel.IsAutomaticWorklistExpanderVisible == false)
            {
                var height = this.DockPanelForWorklistContent.ActualHeight;
                height -= 17;
                height -= 17;
                // Heights of 8 or less, or a collapsed manual worklist, leave the current size
                // untouched.
                if(height > 8 && this.WorklistViewModel.ManualWorklistExpansionState == true)
                {
                    height -= 8;
                    var manualContent = this.Manual_Worklist.Content as System.Windows.Controls.ContentControl;
                    if(manualContent == null) {
                        return;
                    }

                    manualContent.Height = height;
                    manualContent.MaxHeight = height;
                }
            }
        }

        /// <summary>
        /// Used to find child element in visual tree - traverses in depth until the element is found
        /// </summary>
        private T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            // Depth-first search in child order, returning the first match. Children that are not
            // T are searched recursively. A T whose name differs is skipped without searching
            // below it. A null or empty childName matches the first T found.
            T child = default(T);

            // A null parent, for example when the sender is not a DependencyObject, ends the
            // search with null.
            if (parent == null) {
                return null;
            }

            int numberOfChildren = VisualTreeHelper.GetChildrenCount(parent);
            for (var childIndex = 0; childIndex < numberOfChildren; childIndex++)
            {
                DependencyObject rootChild = VisualTreeHelper.GetChild(parent, childIndex);
                if ((rootChild as T) == null)
                {
                    child = this.FindChild<T>(rootChild, childName);

                    if (child != null) {
                        break;
                    }
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = rootChild as FrameworkElement;
                    // If the child's name is set for search
                    if (frameworkElement == null || frameworkElement.Name != childName)  {
                        continue;
                    }

                    child = (T)rootChild;
                    break;
                }
                else
                {
                    // child element found.
                    child = (T)rootChild;
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// The search starts at the parent, so the child itself is never returned. It returns null
        /// once the root of the visual tree is reached without a match.
        /// </summary>
        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null) {
                return null;
            }

            T parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }
            else
            {
                return FindParent<T>(parentObject);
            }
        }
        #endregion Private Methods
    }
    #endregion
}

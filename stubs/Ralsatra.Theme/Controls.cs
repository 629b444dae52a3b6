// Stand-in for the host theme's controls (Ralsatra.Theme.Controls) used in the module's XAML: plain WPF controls; the
// wizard shows a step marker per page and the current page's view (also when that view is made after the page became
// current).
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ralsatra.Theme.Controls
{
    /// <summary>The frame of a modal dialog around its content.</summary>
    public class DialogFrame : ContentControl
    {
    }

    /// <summary>
    /// A wizard: a step marker per page (its DataContext the page, its label the page's StepLabel, enabled by the page's
    /// IsPageEnabled) above the current page's view.
    /// </summary>
    public class Wizard : ContentControl
    {
        public static readonly DependencyProperty PagesProperty =
            DependencyProperty.Register("Pages", typeof(IEnumerable), typeof(Wizard), new PropertyMetadata(null, OnPagesChanged));

        public static readonly DependencyProperty CurrentPageProperty =
            DependencyProperty.Register("CurrentPage", typeof(object), typeof(Wizard), new PropertyMetadata(null, OnCurrentPageChanged));

        private readonly ItemsControl stepMarkers = new ItemsControl();
        private readonly ContentControl page = new ContentControl();

        public Wizard()
        {
            var marker = new FrameworkElementFactory(typeof(StepMarker));
            marker.SetBinding(ContentProperty, new Binding("StepLabel"));
            marker.SetBinding(IsEnabledProperty, new Binding("IsPageEnabled"));
            this.stepMarkers.ItemTemplate = new DataTemplate { VisualTree = marker };
            var markerPanel = new FrameworkElementFactory(typeof(StackPanel));
            markerPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            this.stepMarkers.ItemsPanel = new ItemsPanelTemplate(markerPanel);
            var layout = new DockPanel();
            DockPanel.SetDock(this.stepMarkers, Dock.Top);
            layout.Children.Add(this.stepMarkers);
            layout.Children.Add(this.page);
            this.Content = layout;
        }

        public IEnumerable Pages
        {
            get { return (IEnumerable)this.GetValue(PagesProperty); }
            set { this.SetValue(PagesProperty, value); }
        }

        public object CurrentPage
        {
            get { return this.GetValue(CurrentPageProperty); }
            set { this.SetValue(CurrentPageProperty, value); }
        }

        private static void OnPagesChanged(DependencyObject wizard, DependencyPropertyChangedEventArgs e)
        {
            ((Wizard)wizard).stepMarkers.ItemsSource = (IEnumerable)e.NewValue;
        }

        /// <summary>Shows the current page's view, again whenever the page's state changes (a page may become current before it is prepared).</summary>
        private static void OnCurrentPageChanged(DependencyObject wizard, DependencyPropertyChangedEventArgs e)
        {
            var control = (Wizard)wizard;
            var previous = e.OldValue as ViewModelBase;
            if (previous != null)
            {
                previous.ViewModelStateChanged -= control.OnCurrentPageStateChanged;
            }

            var current = e.NewValue as ViewModelBase;
            if (current != null)
            {
                current.ViewModelStateChanged += control.OnCurrentPageStateChanged;
            }

            control.ShowCurrentPageView();
        }

        private void OnCurrentPageStateChanged(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(new Action(this.ShowCurrentPageView));
        }

        private void ShowCurrentPageView()
        {
            var current = this.CurrentPage as ViewModelBase;
            this.page.Content = current == null ? null : current.View;
        }
    }

    /// <summary>The marker of one wizard step; clicking it moves to that step.</summary>
    public class StepMarker : Button
    {
    }

    /// <summary>A list view whose columns sort when their header is clicked.</summary>
    public class SortableListView : ListView
    {
    }

    public class RalsatraCheckBox : CheckBox
    {
    }

    /// <summary>A palette to pick an item (a colour, a line style) from; raises SelectionMaintained when the selected item is picked again.</summary>
    public class PickerPalette : ListBox
    {
        public static readonly RoutedEvent SelectionMaintainedEvent =
            EventManager.RegisterRoutedEvent("SelectionMaintained", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PickerPalette));

        private object selectedAtPress;

        public event RoutedEventHandler SelectionMaintained
        {
            add { this.AddHandler(SelectionMaintainedEvent, value); }
            remove { this.RemoveHandler(SelectionMaintainedEvent, value); }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            this.selectedAtPress = this.SelectedItem;
            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            var picked = ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
            if (picked != null && this.selectedAtPress != null && this.ItemContainerGenerator.ItemFromContainer(picked) == this.selectedAtPress)
            {
                this.RaiseEvent(new RoutedEventArgs(SelectionMaintainedEvent, this));
            }
        }
    }
}

// Stand-in for the host theme's controls (Ralsatra.Theme.Controls) used in the module's XAML: plain WPF controls that
// only have to compile.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Ralsatra.Theme.Controls
{
    /// <summary>The frame of a modal dialog around its content.</summary>
    public class DialogFrame : ContentControl
    {
    }

    /// <summary>A wizard: shows the current page and a step marker per page.</summary>
    public class Wizard : ContentControl
    {
    }

    /// <summary>The marker of one wizard step; clicking it moves to that step.</summary>
    public class StepMarker : ButtonBase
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

        public event RoutedEventHandler SelectionMaintained
        {
            add { this.AddHandler(SelectionMaintainedEvent, value); }
            remove { this.RemoveHandler(SelectionMaintainedEvent, value); }
        }
    }
}

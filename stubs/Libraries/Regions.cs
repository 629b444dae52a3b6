// Stand-in for Prism 2 regions (Microsoft.Practices.Composite.Regions, Microsoft.Practices.Composite.Presentation.Regions):
// named regions that hold views, one of them active, and the region hosts declared in XAML with the attached property
// RegionManager.RegionName: a ContentControl shows its region's active view, a TabControl a tab per view.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Regions
{
    /// <summary>
    /// Prism 2 gives a region a collection of active views (ActiveViews) and no ActiveViewChanged
    /// event; this stub keeps at most one active view and raises the event when it changes.
    /// </summary>
    public interface IRegion
    {
        string Name { get; }

        IList<object> Views { get; }

        object ActiveView { get; }

        /// <summary>Raised when another view (or none) becomes the active one.</summary>
        event EventHandler ActiveViewChanged;

        void Add(object view);

        void Remove(object view);

        void Activate(object view);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        bool ContainsRegionWithName(string regionName);

        void Add(IRegion region);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        IRegionManager CreateRegionManager();
    }

    /// <summary>A region: a list of views, one of them active.</summary>
    public class Region : IRegion
    {
        private readonly ObservableCollection<object> views = new ObservableCollection<object>();
        private object activeView;

        public Region(string name)
        {
            this.Name = name;
        }

        public event EventHandler ActiveViewChanged;

        public string Name { get; private set; }

        public IList<object> Views
        {
            get { return this.views; }
        }

        public object ActiveView
        {
            get
            {
                return this.activeView;
            }

            private set
            {
                if (this.activeView != value)
                {
                    this.activeView = value;
                    var handler = this.ActiveViewChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// This stub ignores a view that is already in the region, where Prism throws
        /// InvalidOperationException.
        /// </summary>
        public void Add(object view)
        {
            if (!this.views.Contains(view))
            {
                this.views.Add(view);
            }
        }

        /// <summary>
        /// This stub does nothing for a view that is not in the region, where Prism throws
        /// ArgumentException.
        /// </summary>
        public void Remove(object view)
        {
            if (this.ActiveView == view)
            {
                this.ActiveView = null;
            }

            this.views.Remove(view);
        }

        /// <summary>
        /// This stub first adds a view that is not yet in the region and then activates it, where
        /// Prism throws ArgumentException for such a view.
        /// </summary>
        public void Activate(object view)
        {
            this.Add(view);
            this.ActiveView = view;
        }
    }

    /// <summary>The regions of a region manager; a region is created when it is first asked for, by its host or its first view.</summary>
    public class RegionCollection : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

        /// <summary>
        /// In this stub a name that is not yet known gets a new empty region, where Prism throws
        /// KeyNotFoundException.
        /// </summary>
        public IRegion this[string regionName]
        {
            get
            {
                lock (this.regions)
                {
                    IRegion region;
                    if (!this.regions.TryGetValue(regionName, out region))
                    {
                        region = new Region(regionName);
                        this.regions.Add(regionName, region);
                    }

                    return region;
                }
            }
        }

        public bool ContainsRegionWithName(string regionName)
        {
            lock (this.regions)
            {
                return this.regions.ContainsKey(regionName);
            }
        }

        /// <summary>
        /// In this stub a region whose name is already taken replaces the old one, where Prism
        /// throws ArgumentException.
        /// </summary>
        public void Add(IRegion region)
        {
            lock (this.regions)
            {
                this.regions[region.Name] = region;
            }
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            lock (this.regions)
            {
                return this.regions.Values.ToList().GetEnumerator();
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    /// <summary>
    /// A region manager, and the attached properties that declare a region host (RegionName) and the region manager of
    /// an element and what it contains (RegionManager). A host shows its region while it is loaded (on screen): the region
    /// of that name in the region manager found on itself or the nearest element above it.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        /// <summary>What a host that shows its region does to stop showing it.</summary>
        private static readonly DependencyProperty StopShowingProperty =
            DependencyProperty.RegisterAttached("StopShowing", typeof(Action), typeof(RegionManager), new PropertyMetadata(null));

        private readonly RegionCollection regions = new RegionCollection();

        public IRegionCollection Regions
        {
            get { return this.regions; }
        }

        public static string GetRegionName(DependencyObject element)
        {
            return (string)element.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject element, string value)
        {
            element.SetValue(RegionNameProperty, value);
        }

        public static IRegionManager GetRegionManager(DependencyObject element)
        {
            return (IRegionManager)element.GetValue(RegionManagerProperty);
        }

        public static void SetRegionManager(DependencyObject element, IRegionManager value)
        {
            element.SetValue(RegionManagerProperty, value);
        }

        public IRegionManager CreateRegionManager()
        {
            return new RegionManager();
        }

        private static void OnRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var host = element as FrameworkElement;
            if (host != null)
            {
                host.Loaded += OnHostLoaded;
                host.Unloaded += OnHostUnloaded;
            }
        }

        /// <summary>A host on screen shows its region and follows it (once: WPF may raise Loaded again).</summary>
        private static void OnHostLoaded(object sender, RoutedEventArgs e)
        {
            var host = (FrameworkElement)sender;
            var regionManager = FindRegionManager(host);
            if (regionManager == null || host.GetValue(StopShowingProperty) != null)
            {
                return;
            }

            var region = regionManager.Regions[GetRegionName(host)];
            if (host is TabControl)
            {
                host.SetValue(StopShowingProperty, ShowAsTabs((TabControl)host, region));
            }
            else if (host is ContentControl)
            {
                host.SetValue(StopShowingProperty, ShowActiveView((ContentControl)host, region));
            }
        }

        /// <summary>A host off screen stops following its region and lets go of the views it showed.</summary>
        private static void OnHostUnloaded(object sender, RoutedEventArgs e)
        {
            var host = (FrameworkElement)sender;
            var stopShowing = (Action)host.GetValue(StopShowingProperty);
            if (stopShowing != null)
            {
                host.ClearValue(StopShowingProperty);
                stopShowing();
            }
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            for (var current = element; current != null; current = LogicalTreeHelper.GetParent(current) ?? (current is Visual ? VisualTreeHelper.GetParent(current) : null))
            {
                var regionManager = GetRegionManager(current);
                if (regionManager != null)
                {
                    return regionManager;
                }
            }

            return null;
        }

        private static Action ShowActiveView(ContentControl host, IRegion region)
        {
            Action show = () => host.Content = region.ActiveView;
            EventHandler onActiveViewChanged = (sender, e) => host.Dispatcher.Invoke(show);
            region.ActiveViewChanged += onActiveViewChanged;
            show();
            return () =>
            {
                region.ActiveViewChanged -= onActiveViewChanged;
                host.Content = null;
            };
        }

        /// <summary>A tab per view (its header the view model's DisplayName); the selected tab's view is the active one.</summary>
        private static Action ShowAsTabs(TabControl host, IRegion region)
        {
            Action show = () =>
            {
                foreach (var tab in host.Items.Cast<TabItem>().Where(t => !region.Views.Contains(t.Content)).ToList())
                {
                    tab.Content = null;
                    host.Items.Remove(tab);
                }

                foreach (var view in region.Views.Where(v => !host.Items.Cast<TabItem>().Any(t => t.Content == v)).ToList())
                {
                    var tab = new TabItem { Content = view };
                    tab.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("DataContext.DisplayName") { Source = view });
                    host.Items.Add(tab);
                }

                host.SelectedItem = host.Items.Cast<TabItem>().FirstOrDefault(t => t.Content == region.ActiveView);
            };
            NotifyCollectionChangedEventHandler onViewsChanged = (sender, e) => host.Dispatcher.Invoke(show);
            EventHandler onActiveViewChanged = (sender, e) => host.Dispatcher.Invoke(show);
            SelectionChangedEventHandler onSelectionChanged = (sender, e) =>
            {
                var selected = host.SelectedItem as TabItem;
                if (e.OriginalSource == host && selected != null)
                {
                    region.Activate(selected.Content);
                }
            };
            ((INotifyCollectionChanged)region.Views).CollectionChanged += onViewsChanged;
            region.ActiveViewChanged += onActiveViewChanged;
            host.SelectionChanged += onSelectionChanged;
            show();
            return () =>
            {
                ((INotifyCollectionChanged)region.Views).CollectionChanged -= onViewsChanged;
                region.ActiveViewChanged -= onActiveViewChanged;
                host.SelectionChanged -= onSelectionChanged;
                foreach (var tab in host.Items.Cast<TabItem>())
                {
                    tab.Content = null;
                }

                host.Items.Clear();
            };
        }
    }
}

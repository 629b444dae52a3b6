// Stand-in for Prism 2 regions (Microsoft.Practices.Composite.Regions): named regions that hold views.
using System.Collections.Generic;

namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegion
    {
        string Name { get; }

        IList<object> Views { get; }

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
        private readonly List<object> views = new List<object>();

        public Region(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public IList<object> Views
        {
            get { return this.views; }
        }

        public object ActiveView { get; private set; }

        public void Add(object view)
        {
            this.views.Add(view);
        }

        public void Remove(object view)
        {
            this.views.Remove(view);
            if (this.ActiveView == view)
            {
                this.ActiveView = null;
            }
        }

        public void Activate(object view)
        {
            this.ActiveView = view;
        }
    }

    public class RegionCollection : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

        public IRegion this[string regionName]
        {
            get { return this.regions[regionName]; }
        }

        public bool ContainsRegionWithName(string regionName)
        {
            return this.regions.ContainsKey(regionName);
        }

        public void Add(IRegion region)
        {
            this.regions[region.Name] = region;
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            return this.regions.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public class RegionManager : IRegionManager
    {
        private readonly RegionCollection regions = new RegionCollection();

        public IRegionCollection Regions
        {
            get { return this.regions; }
        }

        public IRegionManager CreateRegionManager()
        {
            return new RegionManager();
        }
    }
}

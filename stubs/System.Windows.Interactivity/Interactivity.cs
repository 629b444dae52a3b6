// Stand-in for System.Windows.Interactivity (Blend behaviours): a behaviour attached to an element, and the attached
// Interaction.Behaviors collection, which attaches each behaviour added to it (in XAML or in code) to the element it
// belongs to, so that the behaviour works on that element on screen.
using System.Collections.Specialized;
using System.Windows;

namespace System.Windows.Interactivity
{
    /// <summary>A behaviour: works on the element it is attached to (its AssociatedObject).</summary>
    public abstract class Behavior : DependencyObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == this.AssociatedObject)
            {
                return;
            }

            this.AssociatedObject = dependencyObject;
            this.OnAttached();
        }

        protected virtual void OnAttached()
        {
        }
    }

    /// <summary>A behaviour for elements of type T.</summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }

    /// <summary>The behaviours of one element: each behaviour in it is attached to that element.</summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private DependencyObject associatedObject;

        public BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += this.OnCollectionChanged;
        }

        /// <summary>Attaches the collection, and each behaviour in it, to the element.</summary>
        internal void Attach(DependencyObject dependencyObject)
        {
            this.associatedObject = dependencyObject;
            foreach (var behavior in this)
            {
                behavior.Attach(dependencyObject);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.associatedObject == null || e.NewItems == null)
            {
                return;
            }

            foreach (Behavior behavior in e.NewItems)
            {
                behavior.Attach(this.associatedObject);
            }
        }
    }

    /// <summary>The attached Interaction.Behaviors collection.</summary>
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null, OnBehaviorsChanged));

        /// <summary>The element's behaviours; XAML adds the behaviours declared in Interaction.Behaviors to it.</summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
            }

            return behaviors;
        }

        private static void OnBehaviorsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var behaviors = e.NewValue as BehaviorCollection;
            if (behaviors != null)
            {
                behaviors.Attach(obj);
            }
        }
    }
}

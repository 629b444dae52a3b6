// Stand-in for the host framework's persistence check and environment navigation request (Ralsatra.ApplicationFramework.Presentation.Events): published
// before the user leaves a work area; each part with unsaved changes adds the title of a dialog asking about them.
using System.Collections.Generic;
using Microsoft.Practices.Composite.Presentation.Events;

namespace Ralsatra.ApplicationFramework.Presentation.Events
{
    public class PersistenceCheckEventArgs
    {
        private readonly List<string> dialogs = new List<string>();

        public IList<string> Dialogs
        {
            get { return this.dialogs; }
        }

        public void AddDialog(string title)
        {
            this.dialogs.Add(title);
        }
    }

    public class PersistenceCheckEvent : CompositePresentationEvent<PersistenceCheckEventArgs>
    {
    }

    /// <summary>Asks the host to show another environment (e.g. the running instrument's, named by its serial number).</summary>
    public class EnvironmentNavigationRequestEventArgs
    {
        public EnvironmentNavigationRequestEventArgs(string target)
        {
            this.Target = target;
        }

        public string Target { get; private set; }
    }

    public class EnvironmentNavigationRequestEvent : CompositePresentationEvent<EnvironmentNavigationRequestEventArgs>
    {
    }
}

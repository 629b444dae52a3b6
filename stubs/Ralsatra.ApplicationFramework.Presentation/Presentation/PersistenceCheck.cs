// Stand-in for the host framework's persistence check (Ralsatra.ApplicationFramework.Presentation.Events): published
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
}

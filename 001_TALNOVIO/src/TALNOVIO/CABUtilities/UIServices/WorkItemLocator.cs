using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;

namespace TALNOVIO.CABUtilities.UIServices
{
    /// <summary>
    /// Finds the work item a smart part was added to.
    /// </summary>
    public static class WorkItemLocator
    {
        /// <summary>
        /// The work item, searched from <paramref name="workItem"/> down through its child work
        /// items, whose Items hold the smart part; null when none does.
        /// </summary>
        public static WorkItem FindOwner(WorkItem workItem, object smartPart)
        {
            if (workItem == null)
            {
                return null;
            }
            if (workItem.Items.ContainsObject(smartPart))
            {
                return workItem;
            }
            foreach (KeyValuePair<string, WorkItem> child in workItem.WorkItems)
            {
                WorkItem owner = FindOwner(child.Value, smartPart);
                if (owner != null)
                {
                    return owner;
                }
            }
            return null;
        }
    }
}

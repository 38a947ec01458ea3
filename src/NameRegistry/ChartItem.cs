using System.Collections.Generic;

namespace NameRegistry
{
    /// <summary>
    /// One entry of the name registry: an animated object and the name its timelines target it
    /// by.
    /// </summary>
    internal class ChartItem
    {
        /// <summary>
        /// Every registered entry. The editor window replaces it when it starts.
        /// </summary>
        public static List<ChartItem> bft = new List<ChartItem>();

        public object Target;

        public string Name;

        /// <summary>
        /// Registers nothing by itself: the caller adds the entry to bft. The name is unique and
        /// valid as a WPF element name.
        /// </summary>
        public ChartItem(object target)
        {
            Target = target;
            Name = "n" + System.Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// The object registered under the name, or null.
        /// </summary>
        public static object FindByName(string name)
        {
            foreach (ChartItem item in bft)
            {
                if (item.Name == name) return item.Target;
            }
            return null;
        }

        /// <summary>
        /// The name the very object is registered under, or null.
        /// </summary>
        public static string GetRegisteredName(object target)
        {
            foreach (ChartItem item in bft)
            {
                if (item.Target == target) return item.Name;
            }
            return null;
        }
    }
}

using System.Collections.Generic;
using System.Windows.Media.Animation;

namespace ElementAnnotations
{
    /// <summary>
    /// The animations of one element of an item: the element (Target) and its timelines.
    /// </summary>
    internal class Annotation
    {
        public object Target;
        public List<Timeline> Timelines;
    }
}

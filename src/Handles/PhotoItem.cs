using System.Collections.Generic;
using System.Xml;
using ElementModels;

namespace Handles
{
    /// <summary>
    /// A picture on a column or in a group: the editing form kept by the manifest loader in edit
    /// mode, and the base of the playable BitmapItem.
    /// </summary>
    internal partial class PhotoItem : SceneItem
    {
        public string File;
        public string OriginalFile;
        public string Folder;
        public bool AutoPlay;
        public string Border;
        public string Effect;
        public List<XmlNode> AnimationNodes = new List<XmlNode>();
        public bool x3Jnsa2Sc;
        public bool okfovB56O;

        // Names the package reader and the layout helpers use for the same values.
        public ElementNodes.ItemBase Node { get { return Schedule; } set { Schedule = value; } }
    }
}

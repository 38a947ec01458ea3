using System.Collections.Generic;

namespace Packaging
{
    /// <summary>
    /// The resource description of a project: the resource file in its folder, its texts, the tag
    /// and entry names, and the links.
    /// </summary>
    internal class PackageManifest
    {
        /// <summary>
        /// A labelled link to a target, with its number.
        /// </summary>
        internal class LinkEntry
        {
            public string Label;
            public string Target;
            public int Number;
        }

        public string FileName;
        public string Folder;
        public string EllipsisText;
        public string PinText;
        public string Caption;
        public string Description;
        public string AlternatePin;
        public List<string> Tags = new List<string>();
        public List<string> Entries = new List<string>();
        public List<string> AlternateEntries = new List<string>();
        public List<LinkEntry> Links = new List<LinkEntry>();
    }
}

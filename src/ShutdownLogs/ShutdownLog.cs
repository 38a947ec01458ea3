using System.IO;
using System.Xml;
using App.Strings;
using App.Tree;

namespace ShutdownLogs
{
    /// <summary>
    /// Written when the editor is closed through its menu: the language picked in the menu during
    /// the session (null when none was picked) goes into the settings file, when there is one, on the settings node
    /// that SettingsLoader reads ItemKind.Footer from, so the next start uses it.
    /// </summary>
    internal class ShutdownLog
    {
        public ShutdownLog(string language)
        {
            if (language == null) return;
            string fileName = ItemKind.PrimaryLabel + Path.DirectorySeparatorChar + TextCatalog.b5Q3ja976(1036);
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            XmlElement root;
            try
            {
                document.Load(fileName);
                root = (XmlElement)document.FirstChild.NextSibling;
                // A file with no node before its root gives SettingsLoader nothing to read either.
                if (root == null) return;
            }
            catch
            {
                // Without a readable settings file there is nowhere to keep the choice.
                return;
            }
            XmlElement settings = null;
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == AttributeNames.YtE314Zmhg) settings = (XmlElement)node;
            }
            if (settings == null)
            {
                settings = document.CreateElement(AttributeNames.YtE314Zmhg);
                root.AppendChild(settings);
            }
            settings.SetAttribute(AttributeNames.egnM8nPGN2, language);
            document.Save(fileName);
        }
    }
}

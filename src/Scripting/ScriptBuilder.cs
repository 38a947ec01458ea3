using System.Windows.Controls;

namespace Scripting
{
    /// <summary>
    /// The drop-down of a choice strip: a combo box filled with text entries.
    /// </summary>
    internal class ScriptBuilder : ComboBox
    {
        /// <summary>
        /// Appends one entry.
        /// </summary>
        public void AddItem(string text)
        {
            Items.Add(text);
        }

        /// <summary>
        /// Selects the entry equal to the text.
        /// </summary>
        public void SelectItem(string text)
        {
            SelectedItem = text;
        }

        /// <summary>
        /// Selects the entry at the index.
        /// </summary>
        public void SelectIndex(int index)
        {
            SelectedIndex = index;
        }
    }
}

using System.Windows;

namespace NoticeBoard
{
    /// <summary>
    /// The program's notice window. The editor keeps it as ItemKind.NoticeWindow and calls close()
    /// when the editor itself is closed, so that the program ends with the editor.
    /// </summary>
    internal class Window1 : Window
    {
        public void close()
        {
            Close();
        }
    }
}

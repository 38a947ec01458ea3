using System;
using System.Windows;

namespace App
{
    /// <summary>
    /// The program's start: reads the settings, then opens the editor, which shows itself, and
    /// runs the application until the editor closes.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var application = new Application();
            new SettingsFiles.SettingsLoader();
            var editor = new CanvasEditor.EditorWindow(new NoticeBoard.Window1());
            application.Run(editor);
        }
    }
}

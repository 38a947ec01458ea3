using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Media;
using App.Tree;
using App.Strings;
using Rendering.Models;

namespace Bootstrap
{
    /// <summary>
    /// Gives the shared ItemKind settings their working starting values, ahead of the layout that
    /// reads them. Only the first call does anything; a settings file read later overrides them.
    /// </summary>
    internal static class AppBootstrapper
    {
        private static bool initialized;

        public static void Initialize()
        {
            if (initialized) return;
            // The flag is set before the folders are made. If creating a folder throws, later
            // calls return at once and leave every setting below unset.
            initialized = true;
            string settingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "App");
            string workFolder = Path.Combine(Path.GetTempPath(), "App");
            // CreateDirectory does nothing for a folder that already exists.
            Directory.CreateDirectory(settingsFolder);
            Directory.CreateDirectory(workFolder);
            ItemKind.PrimaryLabel = settingsFolder;
            // Only the work folder ends with a separator, so file names can be joined to it by
            // plain string concatenation. The settings folder needs Path.Combine.
            ItemKind.SecondaryLabel = workFolder + Path.DirectorySeparatorChar;
            ItemKind.Randomizer = new Random();
            ItemKind.RecentFiles = new List<string>();
            ItemKind.Bookmarks = new List<ColumnItem>();
            ItemKind.RunningProcesses = new List<Process>();
            ItemKind.PrimaryColor = Color.FromRgb(0x2D, 0x2D, 0x30);
            ItemKind.BackgroundColor = Color.FromRgb(0x3F, 0x3F, 0x46);
            ItemKind.HoverColor = Color.FromRgb(0x55, 0x55, 0x5E);
            ItemKind.PressedColor = Color.FromRgb(0x00, 0x7A, 0xCC);
            ItemKind.ForegroundColor = Colors.WhiteSmoke;
            ItemKind.BorderColor = Color.FromRgb(0x68, 0x68, 0x70);
            ItemKind.AccentColor = Color.FromRgb(0x00, 0x7A, 0xCC);
            ItemKind.IconColor = Colors.Gainsboro;
            ItemKind.ShadowColor = Colors.Black;
            ItemKind.ButtonSize = new Size(22d, 22d);
            ItemKind.IconSize = new Size(16d, 16d);
            ItemKind.LargeButtonSize = new Size(32d, 32d);
            ItemKind.ThumbSize = new Size(96d, 72d);
            ItemKind.MarginLeft = 1d;
            ItemKind.MarginTop = 1d;
            ItemKind.PaddingRight = 1d;
            ItemKind.Footer = AttributeNames.DefaultLanguage;
            ItemKind.ShowTooltips = true;
        }
    }
}

/*
 * Returns the application's base folder, and creates a folder path with any missing parents,
 * returning its info even when the folder already exists.
 */
using System;
using System.IO;

namespace FenvoRix.Foundation.WpfUI
{
    public static class CsDirectory
    {
        public static DirectoryInfo GetApplicationDirectory()
        {
            return new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        }

        public static DirectoryInfo EnsureDirectoryExists(string path)
        {
            return Directory.CreateDirectory(path);
        }
    }
}

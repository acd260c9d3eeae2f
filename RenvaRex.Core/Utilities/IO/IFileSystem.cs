/*
 * Puts file and directory operations behind one interface, together with a cache path and
 * special-folder lookup. Files can be read whole as a string, as a line array or as an enumerable
 * of lines, and written by replacing or appending text.
 */
using System;
using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.IO
{
    public interface IFileSystem
    {
        string CachePath { get; }

        string GetFolderPath(Environment.SpecialFolder folder);

        bool DirectoryExists(string path);
        void DirectoryCreate(string path);
        string[] DirectoryGetFiles(string path);

        bool FileExists(string path);
        void FileDelete(string path);
        void FileWriteAllText(string path, string contents);
        string FileReadAllText(string path);
        string[] FileReadAllLines(string path);
        IEnumerable<string> FileReadLines(string path);
        void FileAppendAllText(string path, string contents);
    }
}

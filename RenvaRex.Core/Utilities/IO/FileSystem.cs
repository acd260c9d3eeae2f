/*
 * Wraps the System.IO file and directory calls in virtual methods so callers use an IFileSystem
 * instead of static calls and subclasses can replace single operations. The cache location is the
 * only member a subclass must supply.
 */
using System.Collections.Generic;
using System.IO;

namespace RenvaRex.Core.Utilities.IO
{
    public abstract class FileSystem : IFileSystem
    {
        /// <summary>
        /// Each platform subclass supplies its own cache directory.
        /// </summary>
        public abstract string CachePath { get; }

        public virtual string GetFolderPath(System.Environment.SpecialFolder folder)
        {
            return System.Environment.GetFolderPath(folder);
        }

        public virtual bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public virtual void DirectoryCreate(string path)
        {
            // Directory.CreateDirectory also creates missing parent folders and does nothing if
            // the folder already exists.
            Directory.CreateDirectory(path);
        }

        public virtual string[] DirectoryGetFiles(string path)
        {
            return Directory.GetFiles(path);
        }

        public virtual void FileDelete(string path)
        {
            // File.Delete does not throw when the file is missing.
            File.Delete(path);
        }

        public virtual bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public virtual string FileReadAllText(string path)
        {
            return File.ReadAllText(path);
        }

        public virtual string[] FileReadAllLines(string path)
        {
            return File.ReadAllLines(path);
        }

        public virtual IEnumerable<string> FileReadLines(string path) 
        {
            // Unlike FileReadAllLines, this reads lazily and keeps the file open until the caller
            // finishes enumerating.
            return File.ReadLines(path);
        }

        public virtual void FileWriteAllText(string path, string contents)
        {
            File.WriteAllText(path, contents);
        }

        public virtual void FileAppendAllText(string path, string contents)
        {
            File.AppendAllText(path, contents);
        }
    }
}

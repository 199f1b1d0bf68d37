// Stand-in for the outside SystemInterface and SystemWrapper libraries: only the members that
// src/ calls, handing on to System.IO.
using System.IO;
using System.Text;

namespace SystemInterface.IO
{
    /// <summary>
    ///     Wraps System.IO.Path.
    /// </summary>
    public interface IPath
    {
        /// <summary>
        ///     Combines two strings into a path.
        /// </summary>
        string Combine(string path1, string path2);

        /// <summary>
        ///     Returns the directory information for the given path.
        /// </summary>
        string GetDirectoryName(string path);

        /// <summary>
        ///     Returns the file name of the given path without its extension.
        /// </summary>
        string GetFileNameWithoutExtension(string path);
    }

    /// <summary>
    ///     Wraps System.IO.File.
    /// </summary>
    public interface IFile
    {
        /// <summary>
        ///     Determines whether the given file exists.
        /// </summary>
        bool Exists(string path);

        /// <summary>
        ///     Creates or overwrites a file with the given contents in the given encoding.
        /// </summary>
        void WriteAllText(string path, string contents, Encoding encoding);
    }
}

namespace SystemWrapper.IO
{
    /// <summary>
    ///     Hands on to System.IO.Path.
    /// </summary>
    public class PathWrap : SystemInterface.IO.IPath
    {
        /// <inheritdoc />
        public string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <inheritdoc />
        public string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        /// <inheritdoc />
        public string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }
    }

    /// <summary>
    ///     Hands on to System.IO.File.
    /// </summary>
    public class FileWrap : SystemInterface.IO.IFile
    {
        /// <inheritdoc />
        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        /// <inheritdoc />
        public void WriteAllText(string path, string contents, Encoding encoding)
        {
            File.WriteAllText(path, contents, encoding);
        }
    }
}

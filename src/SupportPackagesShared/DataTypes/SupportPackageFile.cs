using System;

namespace SupportPackagesShared.DataTypes
{
    /// <summary>
    ///     One support package file, given by its full path.
    /// </summary>
    public class SupportPackageFile
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SupportPackageFile" /> class.
        /// </summary>
        /// <param name="fullPath">The full path of the support package file.</param>
        public SupportPackageFile(string fullPath)
        {
            FullPath = fullPath ?? throw new ArgumentNullException(nameof(fullPath));
        }

        /// <summary>
        ///     Gets the full path of the support package file.
        /// </summary>
        public string FullPath { get; }
    }
}

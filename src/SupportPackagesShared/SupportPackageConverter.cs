using System.Collections.Generic;
using System.Linq;
using SupportPackagesShared.DataTypes;

namespace SupportPackagesShared
{
    /// <summary>
    ///     Turns support package files into their full paths.
    /// </summary>
    internal static class SupportPackageConverter
    {
        /// <summary>
        ///     Returns the full paths of the given support package files in the same order; a null list gives null.
        /// </summary>
        /// <param name="supportPackageList">The support package files to convert.</param>
        /// <returns>The full paths of the given files, or null.</returns>
        internal static IReadOnlyList<string> Convert(IReadOnlyList<SupportPackageFile> supportPackageList)
        {
            return supportPackageList?.Select(supportPackageFile => supportPackageFile.FullPath).ToList();
        }
    }
}

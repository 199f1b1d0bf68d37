using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common.Logging;
using SystemInterface.IO;

namespace UploadJobEngineWrapper.Internal
{
    internal interface IAloaLinkGenerator
    {
        /// <summary>
        ///     Generates links (in iso encoding) from a given list of full cars support package file paths.
        /// </summary>
        /// <param name="supportPackageList">Expecting a list of full cars support package file paths for link generation.</param>
        /// <returns>A list of ALOA link for the files given with "supportPackageList" as parameter.</returns>
        string GenerateLink(IReadOnlyList<string> supportPackageList);
    }

    /// <summary>
    /// Builds a wildcard download address from the first package's file name; all other entries in
    /// the list are ignored.
    /// </summary>
    internal class AloaLinkGenerator : IAloaLinkGenerator
    {
        private const string BifAloaAddress = "https://support-archive.example/aloa/portal/content2/REST/archive/support/";

        private const string
            BifAloaFallbackAddress = "https://support-archive.example/aloa/portal/index.php/supportpakete/downloads/";

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);
        private readonly IPath _pathInstance;

        public AloaLinkGenerator(IPath pathInstance)
        {
            _pathInstance = pathInstance ?? throw new ArgumentNullException(nameof(pathInstance));
        }

        /// <summary>
        ///     Generates a link (in iso encoding) from a given list of full cars support package file paths.
        /// </summary>
        /// <param name="supportPackageList">Expecting a list of full cars support package file paths for link generation.</param>
        /// <returns>ALOA link, which eventually points to the uploaded support package files.</returns>
        public string GenerateLink(IReadOnlyList<string> supportPackageList)
        {
            // A null, empty, or whitespace-first list yields the fallback address instead of an
            // exception.
            if (!ListIsValid(supportPackageList))
            {
                Logger.Error(
                    "Could not assemble ALOA download link for uploaded support package. Will return fallback ALOA URL.");
                return BifAloaFallbackAddress;
            }

            try
            {
                var firstCarsFileWithExtension = supportPackageList.First();
                var fileName = _pathInstance.GetFileNameWithoutExtension(firstCarsFileWithExtension);
                // Throws ArgumentException for unexpected underscore counts, which the catch below
                // turns into the fallback address.
                var aloaFilename = ReplaceCounterWithStar(fileName);

                // The file name part is lowercased; the base address is appended unchanged.
                return BifAloaAddress + aloaFilename.ToLowerInvariant();
            }
            catch (Exception e)
            {
                Logger.Error(
                    "Could not assemble ALOA download link for uploaded support package. Will return fallback ALOA URL.",
                    e);
                return BifAloaFallbackAddress;
            }
        }

        private bool ListIsValid(IReadOnlyList<string> supportPackageList)
        {
            return supportPackageList != null && supportPackageList.Count > 0 &&
                   !string.IsNullOrWhiteSpace(supportPackageList.First());
        }

        /// <summary>
        /// Only names with exactly three or four underscores are accepted. Example: "A_B_C_D"
        /// becomes "A_B_C_D*", and "A_B_C_D_E" becomes "A_B_C_D*".
        /// </summary>
        private string ReplaceCounterWithStar(string fileName)
        {
            var splitChar = '_';
            var counter = fileName.Count(c => c == splitChar);
            var aloaFilename = fileName;

            switch (counter)
            {
                case 3:
                    aloaFilename += "*"; //where Sn_yyyymmdd_xxxx is the unique identifier of a SP
                    break;
                case 4:
                    // The last segment after the final underscore is dropped so the star matches
                    // every counter value.
                    var lastIndex = fileName.LastIndexOf(splitChar);
                    aloaFilename = fileName.Remove(lastIndex); //where Sn_yyyymmdd is the unique identifier of a SP
                    aloaFilename += "*";

                    break;
                default:
                    Logger.Warn(string.Format(
                        "Cannot convert support package file name into ALOA file name pattern. Unknown amount of {0} for split char '{1}'!",
                        counter,
                        splitChar));
                    throw new ArgumentException(nameof(fileName));
            }

            return aloaFilename;
        }
    }
}

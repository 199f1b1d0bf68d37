using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Common.Logging;
using SupportPackagesShared;
using SupportPackagesShared.DataTypes;
using SystemInterface.IO;

namespace UploadJobEngineWrapper.Internal
{
    internal interface IJobFileGenerator
    {
        /// <summary>
        ///     This method allows the caller to execute a support package upload. Will create a file within the configured dir.
        ///     Generated file name contains a timestamp.
        /// </summary>
        /// <param name="supportPackageList">Expects list of full cars supportpackage file paths as parameter.</param>
        /// <returns>True, if the upload job file was written sucessfully.</returns>
        bool CreateSupportPackageUploadJob(IReadOnlyList<SupportPackageFile> supportPackageList);
    }

    /// <summary>
    /// Writes one job file per call, one package path per line.
    /// </summary>
    internal class JobFileGenerator : IJobFileGenerator
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);
        private readonly IFile _fileInstance;
        private readonly IUploadJobFileNameGenerator _uploadJobFileNameGenerator;

        public JobFileGenerator(IUploadJobFileNameGenerator uploadJobFileNameGenerator, IFile fileInstance)
        {
            _uploadJobFileNameGenerator = uploadJobFileNameGenerator ??
                                          throw new ArgumentNullException(nameof(uploadJobFileNameGenerator));
            _fileInstance = fileInstance ?? throw new ArgumentNullException(nameof(fileInstance));
        }

        /// <summary>
        ///     This method allows the caller to execute a support package upload. Will create a file within the configured dir.
        ///     Generated file name contains a timestamp.
        /// </summary>
        /// <param name="supportPackageList">Expects list of full cars supportpackage file paths as parameter.</param>
        /// <returns>True, if the upload job file was written sucessfully.</returns>
        public bool CreateSupportPackageUploadJob(IReadOnlyList<SupportPackageFile> supportPackageList)
        {
            // Every failure, including name generation or conversion, yields false rather than an
            // exception.
            try
            {
                var fileName = _uploadJobFileNameGenerator.CreateUploadJobFileName();
                return CreateFileWithContent(fileName, SupportPackageConverter.Convert(supportPackageList));
            }
            catch (Exception e)
            {
                Logger.Error(
                    "An unexpected error occurred while creating an upload job file. Will return false.", e);
                return false;
            }
        }


        private string AssembleFileContent(IEnumerable<string> supportPackageList)
        {
            var fileContentStringBuilder = new StringBuilder();
            foreach (var carsFile in supportPackageList.ToList())
            {
                fileContentStringBuilder.AppendLine(carsFile);
                Logger.Debug(carsFile + " added to upload job.");
            }

            return fileContentStringBuilder.ToString();
        }

        private bool CreateFileWithContent(string fileName, IReadOnlyList<string> supportPackageList)
        {
            // An empty list writes no file, so the uploader finds no job for this call.
            if (supportPackageList == null || supportPackageList.Count == 0)
            {
                Logger.Error("Could not create upload job from given support package list (was null or empty)!");
                return false;
            }

            var fileContent = AssembleFileContent(supportPackageList);

            try
            {
                // UTF-8 without byte order mark keeps non-ASCII characters in paths, and writes
                // ASCII paths byte for byte as before.
                _fileInstance.WriteAllText(fileName, fileContent, new UTF8Encoding(false));
                Logger.Info("job file for support package created.");
                return true;
            }
            catch (Exception e)
            {
                Logger.Error("Could not create job file.", e);
                return false;
            }
        }
    }
}

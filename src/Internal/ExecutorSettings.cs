/*
 * Holds the uploader tool path for Executor as a get-only value; the constructor rejects a null
 * path with ArgumentNullException, which the parameterless UploadJobEngine constructor wraps into
 * a StartUpException.
 */
using System;

namespace UploadJobEngineWrapper.Internal
{
    internal interface IExecutorSettings
    {
        /// <summary>
        ///     Get the full path of the SupportPackageUploader tool
        /// </summary>
        string SupportPackageUploaderToolPath { get; }
    }

    internal class ExecutorSettings : IExecutorSettings
    {
        public ExecutorSettings(string supportPackageUploaderToolPath)
        {
            SupportPackageUploaderToolPath = supportPackageUploaderToolPath ??
                                             throw new ArgumentNullException(nameof(supportPackageUploaderToolPath));
        }

        /// <inheritdoc />
        public string SupportPackageUploaderToolPath { get; }
    }
}

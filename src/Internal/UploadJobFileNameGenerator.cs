using System;
using System.Reflection;
using Common.Logging;
using SystemInterface;
using SystemInterface.IO;

namespace UploadJobEngineWrapper.Internal
{
    internal interface IUploadJobFileNameGenerator
    {
        /// <summary>
        ///     This method generates the name of an upload job file from the expecting server side job file template.
        ///     Expects absolute paths from settings and creates complete upload task path which is used for further
        ///     tool processing.
        /// </summary>
        /// <returns>The generated absolute upload job file path.</returns>
        string CreateUploadJobFileName();
    }

    /// <summary>
    /// Produces an absolute job file path from the configured folder and a time-stamped template.
    /// </summary>
    internal class UploadJobFileNameGenerator : IUploadJobFileNameGenerator
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);
        private readonly IDateTime _dateTimeInstance;
        private readonly IPath _pathInstance;
        private readonly IUploadJobFileNameGeneratorSettings _settings;

        public UploadJobFileNameGenerator(IUploadJobFileNameGeneratorSettings settings, IPath pathInstance,
            IDateTime dateTimeInstance)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            _pathInstance = pathInstance ?? throw new ArgumentNullException(nameof(pathInstance));
            _dateTimeInstance = dateTimeInstance ?? throw new ArgumentNullException(nameof(dateTimeInstance));
        }

        /// <summary>
        ///     This method generates the name of an upload job file from the expecting server side job file template.
        ///     Expects absolute paths from settings and creates complete upload task path which is used for further
        ///     tool processing.
        /// </summary>
        /// <returns>The generated absolute upload job file path.</returns>
        public string CreateUploadJobFileName()
        {
            // The template is a composite format string with the current time as argument 0, e.g.
            // "job_{0:yyyyMMddHHmmss}.txt" gives "job_20240101120000.txt". Two calls within the
            // same formatted time unit produce the same name and overwrite each other.
            var timeStampedFileName =
                string.Format(_settings.UploadJobCarsFileNameTemplate, _dateTimeInstance.Now.DateTimeInstance);
            // If the template yields an absolute path, Combine returns it and ignores the target
            // folder.
            var result = _pathInstance.Combine(
                _settings.UploadJobTargetFolder,
                timeStampedFileName);

            Logger.Info("Generated job file name: " + result);

            return result;
        }
    }
}

using System;

namespace UploadJobEngineWrapper.Internal
{
    internal interface IUploadJobFileNameGeneratorSettings
    {
        /// <summary>
        ///     Gets the template for the filename of the generated upload job file.
        /// </summary>
        string UploadJobCarsFileNameTemplate { get; }

        /// <summary>
        ///     Gets the target folder for the generated upload job file.
        /// </summary>
        string UploadJobTargetFolder { get; }
    }

    /// <summary>
    /// Both values are required at construction; null throws ArgumentNullException.
    /// </summary>
    internal class UploadJobFileNameGeneratorSettings : IUploadJobFileNameGeneratorSettings
    {
        public UploadJobFileNameGeneratorSettings(string uploadJobCarsFileNameTemplate, string uploadJobTargetFolder)
        {
            UploadJobCarsFileNameTemplate = uploadJobCarsFileNameTemplate ??
                                            throw new ArgumentNullException(nameof(uploadJobCarsFileNameTemplate));
            UploadJobTargetFolder =
                uploadJobTargetFolder ?? throw new ArgumentNullException(nameof(uploadJobTargetFolder));
        }

        public string UploadJobCarsFileNameTemplate { get; }

        public string UploadJobTargetFolder { get; }
    }
}

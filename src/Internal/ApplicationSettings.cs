/*
 * Reads three settings by key from an XML config file and bundles them into an ApplicationSettings
 * object whose get-only properties are set once in its constructor. ApplicationSettingsReader
 * creates a new XmlConfigReader on each call, and UploadJobEngine passes the values on to
 * ExecutorSettings and UploadJobFileNameGeneratorSettings.
 */
using Evlelix.Utilities.Classes;

namespace UploadJobEngineWrapper.Internal
{
    internal class ApplicationSettings
    {
        internal ApplicationSettings(string supportPackageUploaderToolPath, string uploadJobCarsFileNameTemplate,
            string uploadJobTargetFolder)
        {
            SupportPackageUploaderToolPath = supportPackageUploaderToolPath;
            UploadJobCarsFileNameTemplate = uploadJobCarsFileNameTemplate;
            UploadJobTargetFolder = uploadJobTargetFolder;
        }

        internal string SupportPackageUploaderToolPath { get; }
        internal string UploadJobCarsFileNameTemplate { get; }

        internal string UploadJobTargetFolder { get; }
    }

    internal class ApplicationSettingsReader
    {
        internal ApplicationSettings GetAllSApplicationSettingsFromConfigFile(string configFilePath)
        {
            var xmlConfigReader = new XmlConfigReader(configFilePath);
            var supportPackageUploaderToolPath = xmlConfigReader.GetValueFromKey("SupportPackageUploaderToolPath");
            var uploadJobCarsFileNameTemplate = xmlConfigReader.GetValueFromKey("UploadJobCarsFileNameTemplate");
            var uploadJobTargetFolder = xmlConfigReader.GetValueFromKey("UploadJobTargetFolder");

            // Each value goes through ToString before construction, and this constructor does no
            // null checks of its own; nulls are rejected later by ExecutorSettings and
            // UploadJobFileNameGeneratorSettings.
            return new ApplicationSettings(supportPackageUploaderToolPath.ToString(),
                uploadJobCarsFileNameTemplate.ToString(), uploadJobTargetFolder.ToString());
        }
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using Common.Logging;
using SupportPackagesShared;
using SupportPackagesShared.DataTypes;
using SystemInterface;
using SystemInterface.Diagnostics;
using SystemInterface.IO;
using SystemWrapper;
using SystemWrapper.Diagnostics;
using SystemWrapper.IO;
using UploadJobEngineWrapper.Internal;

namespace UploadJobEngineWrapper
{
    /// <summary>
    /// Contract for the public entry point; callers get a link string and a start flag, and
    /// failures in the upload itself are not reported back through this interface.
    /// </summary>
    public interface IUploadJobEngine
    {
        /// <summary>
        ///     Creates an ALOA link of the support package, which was uploaded.
        /// </summary>
        /// <param name="supportPackageList">These support packages are used to contruct the ALOA link.</param>
        /// <returns>ALOA link, which eventually points to the uploaded support package files.</returns>
        string GetAloaLink(IReadOnlyList<SupportPackageFile> supportPackageList);

        /// <summary>
        ///     This method uploads a list of support package files to the ALOA workbook system (BIF).
        ///     The upload is done in an external process (SupportPackageUploader.exe).
        /// </summary>
        /// <param name="supportPackageList">This list of support packages will be uploaded within an uploadjob of the "SupportPackageUploader.exe"</param>
        /// <returns>True, if upload of given support package files was successfully started.</returns>
        bool UploadInBackground(IReadOnlyList<SupportPackageFile> supportPackageList);
    }

    /// <summary>
    /// Both public operations delegate to the three collaborators; the class holds no state of its
    /// own beyond them.
    /// </summary>
    public class UploadJobEngine : IUploadJobEngine
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);
        private readonly IAloaLinkGenerator _aloaLinkGenerator;
        private readonly IJobFileGenerator _jobFileGenerator;
        private readonly IExecutor _processStarter;

        /// <summary>
        ///     This constructor is the default constructor to use this module. It does a parameterless creation and will
        ///     initialize all internally required subcomponents itself.
        /// </summary>
        public UploadJobEngine()
        {
            // Any failure while reading configuration or building collaborators is rethrown as
            // StartUpException, so callers see a single exception type at construction.
            try
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                Logger.Info("Initializing UploadJobEngine Version " + version + "...");

                IPath pathInstance = new PathWrap();
                IDateTime dateTimeInstance = new DateTimeWrap();
                IFile fileInstance = new FileWrap();
                IProcess processInstance = new ProcessWrap();

                // The config file name is relative, so it is resolved against the process working
                // directory rather than the assembly location.
                var settingsReader = new ApplicationSettingsReader();
                var applicationSettings = settingsReader.GetAllSApplicationSettingsFromConfigFile(
                    "UploadJobEngineWrapper.dll.config");

                // A missing uploader tool path is rejected here with ArgumentNullException, which
                // the surrounding catch wraps into StartUpException.
                IExecutorSettings processStarterSettings =
                    new ExecutorSettings(applicationSettings.SupportPackageUploaderToolPath);
                // Both the file name template and the target folder must be non-null, or
                // construction fails the same way.
                var fileNameGeneratorSettings = new UploadJobFileNameGeneratorSettings(
                    applicationSettings.UploadJobCarsFileNameTemplate,
                    applicationSettings.UploadJobTargetFolder);

                IOsHelperService osHelperService = new OsHelperService(fileInstance, processInstance);
                IUploadJobFileNameGenerator uploadJobFileNameGenerator =
                    new UploadJobFileNameGenerator(fileNameGeneratorSettings, pathInstance, dateTimeInstance);

                // All collaborators share the same IPath instance; the executor uses it to derive
                // the tool's working directory.
                _processStarter = new Executor(processStarterSettings, osHelperService, pathInstance);
                _aloaLinkGenerator = new AloaLinkGenerator(pathInstance);
                _jobFileGenerator = new JobFileGenerator(uploadJobFileNameGenerator, fileInstance);

                Logger.Info("...done.");
            }
            catch (Exception e)
            {
                Logger.Error("...failure.");
                const string errorMessage =
                    "Something went wrong during the initialization of the 'UploadJobEngine'. Please check inner exception for more details.";
                throw new StartUpException(errorMessage, e);
            }
        }

        /// <summary>
        ///     This constructor overload is used for injection.
        /// </summary>
        /// <param name="aloaLinkGenerator"></param>
        /// <param name="jobFileGenerator"></param>
        /// <param name="processStarter"></param>
        internal UploadJobEngine(IAloaLinkGenerator aloaLinkGenerator, IJobFileGenerator jobFileGenerator,
            IExecutor processStarter)
        {
            // Null collaborators are reported as StartUpException wrapping ArgumentNullException,
            // matching the default constructor's failure type.
            try
            {
                _processStarter = processStarter ?? throw new ArgumentNullException(nameof(processStarter));
                _aloaLinkGenerator = aloaLinkGenerator ?? throw new ArgumentNullException(nameof(aloaLinkGenerator));
                _jobFileGenerator = jobFileGenerator ?? throw new ArgumentNullException(nameof(jobFileGenerator));
            }
            catch (Exception e)
            {
                const string errorMessage =
                    "Something went wrong during the initialization of the 'UploadJobEngine'. Please check inner exception for more details.";
                throw new StartUpException(errorMessage, e);
            }
        }

        /// <summary>
        ///     Interface method for retrieval of an ALOA link. The ALOA link is generated from the given support package list. A
        ///     fallback ALOA link is generated, if an error occurs.
        /// </summary>
        /// <param name="supportPackageList">The support package list will be used to generate an ALOA link.</param>
        /// <returns>ALOA link, which eventually points to the uploaded support package files.</returns>
        public string GetAloaLink(IReadOnlyList<SupportPackageFile> supportPackageList)
        {
            // Never throws for a bad list inside the generator; it returns the fallback address
            // instead. Any exception from the conversion itself is not caught here.
            return _aloaLinkGenerator.GenerateLink(SupportPackageConverter.Convert(supportPackageList));
        }

        /// <summary>
        ///     This interface method can be used to start the upload of the given files to BIF server. This is an asynchronous
        ///     call. After triggering the method, the upload is handled by SupportPackageUploader.exe.
        /// </summary>
        /// <param name="supportPackageList">Support package files, which should be used to generate an ALOA link.</param>
        /// <returns>True, if created job file and job was started successfully.</returns>
        public bool UploadInBackground(IReadOnlyList<SupportPackageFile> supportPackageList)
        {
            // The uploader is started only after its job file was written; a null or empty list or
            // a failed write returns false without starting it.
            return _jobFileGenerator.CreateSupportPackageUploadJob(supportPackageList) &&
                   _processStarter.StartupSupportPackageUploader();
        }
    }
}

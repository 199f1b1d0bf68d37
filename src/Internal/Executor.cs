/*
 * Launches the uploader tool named in IExecutorSettings as a hidden, windowless process and
 * reports only whether the start succeeded, without waiting for it to finish. The start info is
 * wrapped and handed to IOsHelperService.FireAndForget, which checks that the file exists before
 * starting it.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Common.Logging;
using SystemInterface.IO;
using SystemWrapper.Diagnostics;

namespace UploadJobEngineWrapper.Internal
{
    internal interface IExecutor
    {
        /// <summary>
        ///     Opens a process filled with params from the configuration.
        ///     The process is not observed and will not be monitored anymore.
        /// </summary>
        /// <returns>True, if the process was created successfully.</returns>
        bool StartupSupportPackageUploader();
    }

    internal class Executor : IExecutor
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);

        private readonly IOsHelperService _operatingSystemHelperService;
        private readonly IPath _pathWrapper;
        private readonly IExecutorSettings _settings;

        public Executor(IExecutorSettings settings, IOsHelperService operatingSystemHelperService, IPath pathWrapper)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            _operatingSystemHelperService = operatingSystemHelperService ??
                                            throw new ArgumentNullException(nameof(operatingSystemHelperService));
            _pathWrapper = pathWrapper ?? throw new ArgumentNullException(nameof(pathWrapper));
        }

        public bool StartupSupportPackageUploader()
        {
            try
            {
                // UseShellExecute is false so the executable is started directly, which is what
                // lets CreateNoWindow take effect; the working directory is the tool's own folder,
                // so relative paths used by the tool resolve next to it.
                var info = new ProcessStartInfo
                {
                    CreateNoWindow = true,
                    FileName = _settings.SupportPackageUploaderToolPath,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    WorkingDirectory = _pathWrapper.GetDirectoryName(_settings.SupportPackageUploaderToolPath)
                };

                return _operatingSystemHelperService.FireAndForget(new ProcessStartInfoWrap(info));
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }
    }
}

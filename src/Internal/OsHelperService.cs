using System;
using System.Reflection;
using Common.Logging;
using SystemInterface.Diagnostics;
using SystemInterface.IO;

namespace UploadJobEngineWrapper.Internal
{
    internal interface IOsHelperService
    {
        /// <summary>
        ///     This method starts an external executable without passing a handle to it.
        /// </summary>
        /// <param name="startInfo">
        ///     Expected start information of type IProcessStartInfo.
        /// </param>
        /// <returns>True if file could be started without exception.</returns>
        bool FireAndForget(IProcessStartInfo startInfo);
    }

    /// <summary>
    /// Reuses one IProcess instance, so its StartInfo is overwritten on every call.
    /// </summary>
    internal class OsHelperService : IOsHelperService
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);
        private readonly IFile _fileInstance;

        private readonly IProcess _processInstance;

        public OsHelperService(IFile fileInstance, IProcess processInstance)
        {
            _fileInstance = fileInstance ?? throw new ArgumentNullException(nameof(fileInstance));
            _processInstance = processInstance ?? throw new ArgumentNullException(nameof(processInstance));
        }

        /// <summary>
        ///     This method starts an external executable without passing a handle to it.
        /// </summary>
        /// <param name="startInfo">
        ///     Expected start information of type IProcessStartInfo.
        /// </param>
        /// <returns>True if file could be started without exception.</returns>
        public bool FireAndForget(IProcessStartInfo startInfo)
        {
            // StartInfo is assigned before logging so the logged values are exactly those used to
            // start.
            _processInstance.StartInfo = startInfo;

            Logger.Info("Process starts '" + _processInstance.StartInfo.FileName + "' in working directory '" +
                        _processInstance.StartInfo.WorkingDirectory + "' with arguments '" +
                        _processInstance.StartInfo.Arguments + "'");

            bool isProcessStarted;

            // An empty path or a missing file is rejected before starting, returning false without
            // an exception.
            if (!string.IsNullOrEmpty(_processInstance.StartInfo.FileName) &&
                _fileInstance.Exists(_processInstance.StartInfo.FileName))
            {
                try
                {
                    // The started process is neither awaited nor monitored; exceptions from Start
                    // are logged and mapped to false.
                    _processInstance.Start();
                    isProcessStarted = true;
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message);
                    isProcessStarted = false;
                }
            }
            else
            {
                Logger.Error(
                    "Configuration for SupportPackagesUploader.exe is invalid! Please check .exe.config setting on SupportPackageCreatorToolPath.");
                return false;
            }

            return isProcessStarted;
        }
    }
}

using System;
using System.Linq;
using SupportPackagesShared.DataTypes;
using UploadJobEngineWrapper;

namespace Example
{
    /// <summary>
    ///     Does the host program's part: creates the engine and runs both jobs on the support package
    ///     files given as arguments.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var engine = new UploadJobEngine();
            var supportPackageList = args.Select(fullPath => new SupportPackageFile(fullPath)).ToList();

            Console.WriteLine(engine.GetAloaLink(supportPackageList));
            Console.WriteLine(engine.UploadInBackground(supportPackageList));
        }
    }
}

/*
 * Entry point that checks its arguments, imports the SolidFramework license, parses the options
 * into clsSettings and checks them, then runs OcrRunnerWorker and returns its result as the
 * process exit code. Each failed check prints a message and returns its own code of 1000 or more,
 * so a calling process can tell the failures apart.
 */
namespace cyravik.OcrRunner
{
    using System;
    using System.IO;

    using SolidFramework;

    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // An empty argument list ends the run with code 1000 before the license import or any
            // parsing.
            if (args == null || args.Length == 0)
            {
                //	Die OCR-Runner sollen nicht direkt aufgerufen werden!
                Console.WriteLine("This program cannot be called directly.");
                return 1000;
            }

            // The license is imported before the settings are read and before OcrRunnerWorker is
            // created.
            License.Import("LICENSE_USER", "license.user@company.example", "LICENSE_COMPANY", "LICENSE-KEY-PLACEHOLDER");

            clsSettings Settings = new clsSettings(args);

            if (string.IsNullOrEmpty(Settings.SourceFile))
            {
                Console.WriteLine("Source file not specified!");
                return 1001;
            }

            if (!File.Exists(Settings.SourceFile))
            {
                Console.WriteLine("Source file not found!");
                return 1002;
            }

            FileInfo fi = new FileInfo(Settings.SourceFile);
            // The extension is lower-cased and its leading dot trimmed, so "scan.TIFF" gives
            // ".TIFF", then "tiff", which passes the check below.
            string extension = fi.Extension.ToLower().Trim('.');
            if (extension != "pdf" && extension != "tif" && extension != "tiff" && extension != "jpg" && extension != "jpeg")
            {
                //	Keine anderen Formate verarbeiten
                Console.WriteLine("This program only operates on TIF or PDF files");
                return 1003;
            }

            if (string.IsNullOrEmpty(Settings.OutputPreviewFile))
            {
                Console.WriteLine("Output preview file not specified!");
                return 1200;
            }

            // The worker gets only settings that passed every check above; its return value
            // becomes the exit code.
            OcrRunnerWorker Worker = new OcrRunnerWorker(Settings);
            return Worker.Run();
        }
    }
}

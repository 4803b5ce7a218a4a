/*
 * Runs the program's entry point through reflection and checks how settings are parsed. Without
 * arguments it prints a refusal line and returns 1000. With arguments it throws
 * UnauthorizedAccessException, which reflection wraps in TargetInvocationException. A setting
 * takes its value after the first colon, unknown keys are ignored, and a later key, matched
 * case-insensitively, overrides an earlier one.
 */
using System;
using System.IO;
using System.Reflection;
using cyravik.OcrRunner;
using Xunit;

namespace cyravik.OcrRunner.Tests
{
    public class ProgramTests
    {
        static object Main(params string[] args)
        {
            return typeof(clsSettings).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        [Fact]
        public void NoArgument_Returns1000_AndArguments_StopAtRefusedLicence()
        {
            // Console output is restored in finally, so a failing assertion cannot leave later
            // tests writing into the StringWriter.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(1000, Main());
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal("This program cannot be called directly.", output.ToString().Trim());

            var refused = Assert.Throws<TargetInvocationException>(() => Main("/SourceFile:a.pdf", "/OutputPreviewFile:b.pdf"));
            Assert.IsType<UnauthorizedAccessException>(refused.InnerException);
        }

        [Fact]
        public void Settings_SplitAtFirstColon_IgnoreUnknownKeys_KeepLastValue()
        {
            var settings = new clsSettings(new[] { "/SourceFile:C:\\a.pdf", "/Unknown:x", "/OutputPreviewFile:C:\\b.pdf", "/outputpreviewfile:C:\\c.pdf" });

            Assert.Equal("C:\\a.pdf", settings.SourceFile);
            Assert.Equal("C:\\c.pdf", settings.OutputPreviewFile);
        }
    }
}

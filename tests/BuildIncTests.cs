using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace BuildInc.Tests {
    public class BuildIncTests {
        // On Linux the program's Windows path is one file of this whole name in the working directory.
        const string Header = @"Q:\Work\SxFX3\FX3\Firmware\SxFX3\version.h";

        // Runs the built program with no arguments in a fresh folder holding the header; returns
        // the exit code and the header's text afterwards.
        static (int exitCode, string header) Run(string header) {
            string dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(dir, Header), header);
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = dir, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "BuildInc.dll"));
            using var process = Process.Start(start);
            process.StandardError.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, File.ReadAllText(Path.Combine(dir, Header)));
        }

        [Theory]
        [InlineData("#define BUILD_VERSION 99", "#define BUILD_VERSION 100")]
        // Digits in the name and a comment after the number stay as they are.
        [InlineData("#define FX3_BUILD_VERSION 3 // auto", "#define FX3_BUILD_VERSION 4 // auto")]
        public void RaisesBuildNumberAndKeepsOtherLines(string buildLine, string raisedLine) {
            var (exitCode, header) = Run("#ifndef VERSION_H\n#define VERSION_H\n#define MAJOR_VERSION 1\n"
                + "#define MINOR_VERSION 4\n" + buildLine + "\n#endif\n");
            Assert.Equal(0, exitCode);
            Assert.Equal("#ifndef VERSION_H\n#define VERSION_H\n#define MAJOR_VERSION 1\n"
                + "#define MINOR_VERSION 4\n" + raisedLine + "\n#endif\n", header);
        }

        [Fact]
        public void LeavesHeaderWithoutBuildLineUnwritten() {
            string original = "#define MAJOR_VERSION 1\r\n#define MINOR_VERSION 4\r\n";
            var (exitCode, header) = Run(original);
            Assert.Equal(0, exitCode);
            Assert.Equal(original, header);
        }

        [Fact]
        public void FailsOnBuildValueThatIsNotANumber() {
            string original = "#define BUILD_VERSION auto\n";
            var (exitCode, header) = Run(original);
            Assert.NotEqual(0, exitCode);
            Assert.Equal(original, header);
        }
    }
}

/*
 * Finds the built programs next to the test assembly and starts them with mono, with input and
 * output redirected and an optional library preloaded. Run sends no input and returns all of the
 * output once the program exits.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Programs.Tests
{
    // Starts one of the built programs under mono, as its users do.
    static class MonoProgram
    {
        public static string Bin(string file)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }

        public static Process Start(string exe, string arguments, string workingDirectory = null, string preload = null)
        {
            // The program path is quoted so spaces in it survive; the arguments are passed on as
            // given.
            var info = new ProcessStartInfo("mono", "\"" + Bin(exe) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = workingDirectory ?? AppDomain.CurrentDomain.BaseDirectory
            };
            // The preloaded library is looked up next to the test assembly, like the program.
            if (preload != null) info.EnvironmentVariables["LD_PRELOAD"] = Bin(preload);
            return Process.Start(info);
        }

        public static string Run(string exe, string arguments, string workingDirectory = null)
        {
            using (var process = Start(exe, arguments, workingDirectory))
            {
                // Closing input first lets a program that reads input see its end. Reading all the
                // output before WaitForExit keeps a full pipe from stalling the child.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}

/*
 * Holds a tester's login details and product codes, filled from an XML profile by
 * Autoconf.Assemble. FindAndLoadProfile picks the first *.profile file in the application base
 * directory and loads it. LoadProfile can also be called with an explicit path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Configuration;
using System.Linq;
using Core.Configuration.Memory;
using Core.Plugins;

namespace SelfCheckout.DeveloperConsole.Entities
{
    public class DeveloperConsoleProfile
    {
        private string profileFilename;
        
        public string Login { get; set; }
        public string Password { get; set; }
        public string BarcodeLoginId { get; set; }

        public List<string> PluCodes { get; set; } = new List<string>();

        public void FindAndLoadProfile()
        {
            // If no file matches, profileFilename becomes null. If the base directory is missing,
            // it keeps its earlier value.
            FindProfile();
            LoadProfile(profileFilename);
        }

        public void LoadProfile(string fileName)
        {
            // Recorded before reading, so the path is kept even when loading fails.
            profileFilename = fileName;
            // Any exception while reading or assembling is caught, so a missing or malformed file
            // raises nothing to the caller.
            try
            {
                var config = new XmlDocumentFileConfigSource(fileName);

                Autoconf.Assemble(this, config.Root);
            }
            catch (Exception)
            {
            }
        }


        private void FindProfile()
        {
            var rootPath = AppDomain.CurrentDomain.BaseDirectory;
            if (!Directory.Exists(rootPath))
                return;

            var filters = new[] { "*.profile" };
            // FirstOrDefault yields null when no *.profile file exists.
            profileFilename = filters
                .SelectMany(filter => Directory.GetFiles(rootPath, filter))
                .FirstOrDefault();
        }
    }
}

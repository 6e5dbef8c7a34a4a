/*
 * Holds the last good product tree read from one XML file and reloads it only when the file's
 * write time changes. The constructor loads the file right away, and the repository calls Refresh
 * again each time the tree is asked for. A failed read keeps the previous Tree and the previous
 * timestamp, so the next Refresh retries the file.
 */
using System;
using System.IO;
using log4net;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;

namespace SelfCheckout.Engine.ProductTrees
{
    internal class XmlProductTreeLoader
    {
        /// <summary>
        /// Write time of the file behind the current Tree. Starting at MinValue ensures the first
        /// Refresh always reads.
        /// </summary>
        private DateTime _fileModificationTime;

        private readonly string _filePath;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(XmlProductTreeLoader));

        internal XmlProductTreeLoader(string filePath)
        {
            _filePath = filePath;
            // The file name without its extension becomes the tree name used for lookups, for
            // example "ProductTree.xml" gives "ProductTree".
            TreeName = Path.GetFileNameWithoutExtension(_filePath);
            _fileModificationTime = DateTime.MinValue;
            Refresh();
        }

        /// <summary>
        /// Returns true only when a new tree was parsed and stored. The caller uses that signal to
        /// invalidate the image cache.
        /// </summary>
        internal bool Refresh()
        {
            FileInfo fileInfo;
            DateTime configModificationTime;

            try
            {
                fileInfo = new FileInfo(_filePath);
                configModificationTime = fileInfo.LastWriteTimeUtc;
            }
            catch (Exception exc)
            {
                Logger.ErrorFormat("Reading product tree failed. File: {0}, Exception: {1}", _filePath, exc);
                return false;
            }

            // The check is for equality, not for a newer time, so a file restored with an older
            // timestamp is reloaded as well.
            if (configModificationTime == _fileModificationTime)
            {
                return false;
            }

            var rootItem = ReadXml(fileInfo);
            if (rootItem == null)
            {
                return false;
            }

            Tree = rootItem;
            // The timestamp is updated only after a successful parse, so a broken file is tried
            // again on every Refresh until it is fixed.
            _fileModificationTime = configModificationTime;
            return true;
        }

        private ProductTreeItem ReadXml(FileInfo fileInfo)
        {
            try
            {
                using (var fileStream = fileInfo.OpenRead())
                {
                    return XmlProductTreeReader.Read(fileStream, TreeName);
                }
            }
            catch (Exception exc)
            {
                Logger.ErrorFormat("Reading product tree failed. File: {0}, Exception: {1}", _filePath, exc);
                return null;
            }
        }

        public string TreeName { get; }
        public IProductTreeItem Tree { get; private set; }
    }
}

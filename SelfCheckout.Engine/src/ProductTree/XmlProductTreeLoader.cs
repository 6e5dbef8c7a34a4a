/*
 * Keeps one product tree XML file loaded and rebuilds the tree only when the file's last write
 * time changes. The constructor does the first load. Refresh returns true only when a new tree was
 * built. A failed read or parse is logged and leaves the previous Tree and timestamp in place, so
 * the next Refresh tries again.
 */
using System;
using System.IO;
using log4net;
using SelfCheckout.Engine.ProductTree.Entities;


namespace SelfCheckout.Engine.ProductTree
{
    internal class XmlProductTreeLoader
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(XmlProductTreeLoader));
        private DateTime _fileModificationTime;
        private readonly string _filePath;
        private readonly string _treeName;

        internal XmlProductTreeLoader(string filePath)
        {
            _filePath = filePath;
            // The file name without extension is the tree's lookup name; for example,
            // ProductTree.xml gives "ProductTree".
            _treeName = Path.GetFileNameWithoutExtension(_filePath);
            // MinValue makes the first Refresh go on to read the file.
            _fileModificationTime = DateTime.MinValue;
            Refresh();
        }

        internal bool Refresh()
        {
            FileInfo fileInfo;
            DateTime dateTime;
            try
            {
                fileInfo = new FileInfo(_filePath);
                dateTime = fileInfo.LastWriteTimeUtc;
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Reading product tree failed. File: {0}, Exception: {1}", _filePath, e);
                return false;
            }
            if (dateTime == _fileModificationTime) return false;
            var productTree = ReadXml(fileInfo);
            if (productTree == null) return false;
            Tree = new ProductTree(productTree);
            // The timestamp is stored only after a successful parse.
            _fileModificationTime = dateTime;
            return true;
        }

        private ProductTreeGroup ReadXml(FileInfo fileInfo)
        {
            try
            {
                using (var stream = fileInfo.OpenRead())
                    return XmlProductTreeReader.Read(stream, _treeName);
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Reading product tree failed. File: {0}, Exception: {1}", _filePath, e);
                return null;
            }
        }

        public string TreeName => _treeName;
        public ProductTree Tree { get; private set; }
    }
}

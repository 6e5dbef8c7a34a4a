/*
 * Gives the import a new SavePluConfigToFileHandler for the configured path on each Create call,
 * so writer state is not shared between elements.
 */
using Core.Import;

namespace Core.Plu.Import
{
    public class SavePluConfigToFileHandlerCreator : INodeHandlerCreator
    {
        readonly string _saveFilePath;

        public SavePluConfigToFileHandlerCreator(string saveFilePath)
        {
            _saveFilePath = saveFilePath;
        }

        public INodeHandler Create()
        {
            return new SavePluConfigToFileHandler(_saveFilePath);
        }
    }
}

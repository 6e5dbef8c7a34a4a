/*
 * The program's configuration: the root element of Config.xml, set once at startup by
 * InitConfig after the *.ModifyConfig patches have been applied to the source.
 */
using Core.Configuration.Memory;

namespace Core.Configuration
{
    public static class Config
    {
        public static Node Root { get; private set; }

        public static void InitConfig(XmlDocumentFileConfigSource source)
        {
            Root = source.Root;
        }
    }
}

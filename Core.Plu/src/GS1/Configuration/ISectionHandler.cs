/*
 * Parses the element starting the tail and reports characters consumed.
 */
namespace Core.Plu.GS1.Configuration
{
    internal interface ISectionHandler
    {
        void OnParseTail(string substr, CodeContext context, out int sectionLength);
    }
}

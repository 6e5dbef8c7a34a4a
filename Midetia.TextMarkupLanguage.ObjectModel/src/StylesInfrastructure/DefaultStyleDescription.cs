/*
 * Names a style's command aliases and whether it is reversible; StyleFactory registers one entry
 * per name listed here.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.ObjectModel.StylesInfrastructure
{
    internal class DefaultStyleDescription : IStyleDescription
    {
        public DefaultStyleDescription(bool isReversible, [NotNull] [ItemNotNull] params string[] names)
        {
            _isReversible = isReversible;
            _names = names;
        }

        [NotNull] [ItemNotNull] readonly string[] _names;

        readonly bool _isReversible;

        IEnumerable<string> IStyleDescription.Names => _names;

        bool IStyleDescription.IsReversible => _isReversible;
    }
}

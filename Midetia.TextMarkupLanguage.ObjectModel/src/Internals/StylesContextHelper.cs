/*
 * Tracks the styles in force while markup is read. Adding a style ignores one already in force and
 * removes active styles that it overrides, and disabling by command name removes the most recent
 * reversible match. CreateStyleCollectionAndClearNewStyles builds a StyleCollection from the
 * active list and stores that list as the previous state for the next call.
 */
using System.Collections.Generic;
using System.Linq;
using Midetia.TextMarkupLanguage.Collections;
using Midetia.TextMarkupLanguage.ObjectModel.StylesInfrastructure;
using JetBrains.Annotations;

namespace Midetia.TextMarkupLanguage.ObjectModel.Internals
{
    internal class StylesContextHelper
    {
        public void AddStyle([NotNull] StyleWithDescription styleWithDesc)
        {
            Styles.IStyle style = styleWithDesc.Style;

            for (int i = 0; i < _activeStyles.Count; i++)
            {
                StyleWithDescription activeStyle = _activeStyles[i];

                // EqualTo or Duplicate leaves the list unchanged; OverridingStyle removes the
                // older entry, and i-- stops the entry that moves into its slot from being
                // skipped; any other result keeps both styles.
                Styles.StyleComparisonResult comparisonResult = style.CompareTo(activeStyle.Style);
                switch (comparisonResult)
                {
                    case Styles.StyleComparisonResult.EqualTo:
                    case Styles.StyleComparisonResult.Duplicate:
                        return;
                    case Styles.StyleComparisonResult.OverridingStyle:
                        _activeStyles.RemoveAt(i);
                        i--;
                        break;
                }
            }

            _activeStyles.Add(styleWithDesc);
        }

        public bool TryDisableStyle([NotNull] string commandName)
        {
            // Most recently added styles first
            for (int i = (_activeStyles.Count - 1); i >= 0; i--)
            {
                StyleWithDescription activeStyle = _activeStyles[i];

                // Styles that are not reversible cannot be turned off by name, and at most one
                // matching entry is removed per call.
                if (activeStyle.Description.Names.Contains(commandName) && activeStyle.Description.IsReversible)
                {
                    _activeStyles.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        [NotNull]
        public StyleCollection CreateStyleCollectionAndClearNewStyles()
        {
            StyleCollection result = StylesCreationHelper.CreateStyleCollection(_prevActiveStyles.Select(p => p.Style), _activeStyles.Select(n => n.Style));

            // Only the snapshot is replaced with the current active entries; the active list
            // itself stays as it is.
            _prevActiveStyles.Clear();
            _prevActiveStyles.AddRange(_activeStyles);

            return result;
        }

        public void Clear()
        {
            _prevActiveStyles.Clear();
            _activeStyles.Clear();
        }

        [NotNull]
        [ItemNotNull]
        private readonly List<StyleWithDescription> _prevActiveStyles = new List<StyleWithDescription>();

        [NotNull]
        [ItemNotNull]
        private readonly List<StyleWithDescription> _activeStyles = new List<StyleWithDescription>();
    }
}

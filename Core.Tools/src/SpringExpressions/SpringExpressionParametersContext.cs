/*
 * Wraps a dictionary of named rule parameters so an expression can read them by name. A missing
 * name can give null, give a supplied default, or throw AbortExpressionEvaluationException to stop
 * evaluation. The dictionary is stored by reference and not copied, so later changes by its owner
 * are visible, and names match by that dictionary's comparer.
 */
using Core.Types;
using System;
using System.Collections.Generic;

namespace Core.Tools.SpringExpressions {
    [UsedImplicitly]
    [PublicAPI]
    public class SpringExpressionParametersContext {
        private readonly IDictionary<string, object> _parameters;

        public SpringExpressionParametersContext([NotNull] IDictionary<string, object> parameters) {
            _parameters = parameters;
        }

        [CanBeNull]
        public object this[string paramName] => Get(paramName);

        /// <summary>
        /// The two-argument indexer lets an expression give a default inline, with the same
        /// behaviour as Nvl.
        /// </summary>
        [CanBeNull]
        public object this[string paramName, object defaultValue] => Nvl(paramName, defaultValue);

        [CanBeNull]
        public object GetNvl(string paramName, [CanBeNull] object defaultValue) {
            return Nvl(paramName, defaultValue);
        }

        [CanBeNull]
        public object Get([NotNull] string parameterName) {
            if (parameterName == null)
                throw new ArgumentNullException(nameof(parameterName));
            // A missing name and a name stored with a null value both return null here; Contains
            // or GetOrAbort can tell the two apart.
            _parameters.TryGetValue(parameterName, out object o);
            return o;
        }

        [CanBeNull]
        public object GetOrAbort([NotNull] string parameterName) {
            if (parameterName == null)
                throw new ArgumentNullException(nameof(parameterName));
            if (_parameters.TryGetValue(parameterName, out object o))
                return o;

            throw new AbortExpressionEvaluationException("Abort requested for not existing parameter '" + parameterName + "'.");
        }

        [CanBeNull]
        public object Nvl(string parameterName, [CanBeNull] object defaultValue) {
            if (parameterName == null)
                throw new ArgumentNullException(nameof(parameterName));

            // The default is used only when the name is absent; a value stored as null is still
            // returned as null.
            if (!_parameters.TryGetValue(parameterName, out object o))
                o = defaultValue;
            return o;
        }


        public bool Contains(string parameterName) {
            if (parameterName == null)
                throw new ArgumentNullException(nameof(parameterName));
            return _parameters.ContainsKey(parameterName);
        }

        /// <summary>
        /// Performs the same check as Contains.
        /// </summary>
        public bool Has(string parameterName) {
            if (parameterName == null)
                throw new ArgumentNullException(nameof(parameterName));
            return _parameters.ContainsKey(parameterName);
        }
    }
}

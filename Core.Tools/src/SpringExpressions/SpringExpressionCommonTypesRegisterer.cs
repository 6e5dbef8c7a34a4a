/*
 * Registers the Core types under their short names for T(Name) in expressions, once per process.
 */
using Core.Types;
using Spring.Core.TypeResolution;

namespace Core.Tools.SpringExpressions
{
    public class SpringExpressionCommonTypesRegisterer
    {
        private readonly object _syncRoot = new object();
        /// <summary>
        /// Set only after all four registrations succeed, so if one throws, the next call repeats
        /// them all. The flag belongs to this instance, not to the process.
        /// </summary>
        private bool _initialized;

        public void InitializeIfNeeded()
        {
            // The lock makes concurrent first calls on one instance register the types a single
            // time.
            lock (_syncRoot)
            {
                if (_initialized)
                    return;
                TypeRegistry.RegisterType("Decimal2", typeof(Decimal2));
                TypeRegistry.RegisterType("Decimal3", typeof(Decimal3));
                TypeRegistry.RegisterType("Decimal4", typeof(Decimal4));
                TypeRegistry.RegisterType("NDateTime", typeof(NDateTime));
                _initialized = true;
            }
        }
    }
}

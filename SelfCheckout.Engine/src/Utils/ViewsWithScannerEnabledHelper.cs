/*
 * Process-wide singleton that holds a mutable set of view types; the constructor is private, so
 * the Singleton base is the only way in.
 */
using System;
using System.Collections.Generic;
using Core.Types;

namespace SelfCheckout.Engine.Utils
{
    public class ViewsWithScannerEnabledHelper : Singleton<ViewsWithScannerEnabledHelper>
    {
        private ViewsWithScannerEnabledHelper()
        {
            ViewsWithBarcodeScannerEnabled = new HashSet<Type>();
        }

        public HashSet<Type> ViewsWithBarcodeScannerEnabled { get; private set; }
    }
}

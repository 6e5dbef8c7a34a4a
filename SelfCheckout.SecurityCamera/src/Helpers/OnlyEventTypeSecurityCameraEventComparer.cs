/*
 * Compares camera events by runtime type only, so DistinctUntilChanged can drop consecutive events
 * of the same kind; a null on either side, including two nulls, counts as unequal.
 */
using System.Collections.Generic;
using SelfCheckout.SecurityCamera.Events;

namespace SelfCheckout.SecurityCamera.Helpers
{
    internal class OnlyEventTypeSecurityCameraEventComparer : IEqualityComparer<SecurityCameraEvent>
    {
        public bool Equals(SecurityCameraEvent x, SecurityCameraEvent y)
        {
            return x != null && y != null && x.GetType() == y.GetType();
        }

        public int GetHashCode(SecurityCameraEvent obj)
        {
            return obj.GetHashCode();
        }
    }
}

/*
 * Checks whether the running application's version is at least a given version. It resolves a
 * version provider from RootContainer on every call.
 */
using System;
using Core.Types;

namespace Core.Tools.SpringExpressions {
    [UsedImplicitly]
    [PublicAPI]
    public class SpringExpressionTechnicalContext {
        public static readonly SpringExpressionTechnicalContext Instance = new SpringExpressionTechnicalContext();
        public static bool AppVersionAtLeast(int major, int minor, int build, int rev) {
            Version v = new Version(major, minor, build, rev);
            if (RootContainer.TryResolve(out ISpringExpressionTechnicalContextApplicationVersionProvider p)) {
                return p.GetApplicationVersion().CompareTo(v) >= 0;
            }
            Log.Instance.LogWarning("SpringExpressionTechnicalContext: No ISpringExpressionTechnicalContextApplicationVersionProvider registered! Returning false!");
            return false;
        }

        [Obsolete("Use AppVersionAtLeast")]
        public static bool PosVersionAtLeast(int major, int minor, int build, int rev) {
            return AppVersionAtLeast(major, minor, build, rev);
        }
    }
}

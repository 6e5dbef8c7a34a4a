/*
 * Builds a screen name by prefixing the Guid's default hyphenated text.
 */
namespace SelfCheckout.Tools.Helpers
{
    using System;

    public static class InputScreenHelpers
    {
        public static string CreateScreenName(Guid guid)
        {
            return $"input-screen-{guid}";    
        }
    }
}

/*
 * Builds a hash code by XOR-ing the hash codes of an object's non-null public property values.
 */
namespace SelfCheckout.Tools
{
    using System.Collections.Generic;
    using System.Linq;

    public static class HashCodeByPropertyExtensions
    {
        public static int GetHashCodeOnProperties<T>(
            this T inspect)
        {
            // Reads the properties of the runtime type, so inspect must not be null.
            return inspect
                .GetType()
                .GetProperties()
                .Select(o => o.GetValue(inspect))
                .Where(o => o != null)
                .GetListHashCode();
        }

        public static int GetListHashCode<T>(this IEnumerable<T> sequence)
        {
            // An empty sequence gives 0, and XOR makes the result independent of order.
            return sequence
                .Select(item => item.GetHashCode())
                .Aggregate(0, (total, nextCode) => total ^ nextCode);
        }
    }
}

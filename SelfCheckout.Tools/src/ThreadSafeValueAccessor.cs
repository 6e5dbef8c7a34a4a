/*
 * Wraps one value so that each read and write happens under a private lock.
 */
namespace SelfCheckout.Tools
{
    public class ThreadSafeValueAccessor<T>
    {
        private readonly object sync = new object();

        private T value;

        public ThreadSafeValueAccessor(T value)
        {
            this.value = value;
        }

        public T Value
        {
            get
            {
                // The lock covers a single get or set only, so a read followed by a write is not
                // atomic.
                lock (this.sync)
                {
                    return this.value;
                }
            }

            set
            {
                lock (this.sync)
                {
                    this.value = value;
                }
            }
        }
    }
}

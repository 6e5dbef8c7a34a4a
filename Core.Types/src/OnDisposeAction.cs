/*
 * Runs the stored callback on every call to Dispose, so a using block can end with custom cleanup.
 */
using System;

namespace Core.Types
{
    public sealed class OnDisposeAction : IDisposable
    {
        private readonly Action onDispose;

        public OnDisposeAction(Action onDispose)
        {
            this.onDispose = onDispose;
        }

        public void Dispose()
        {
            this.onDispose();
        }
    }
}

/*
 * Handle returned when a listener is connected to a signal. Dispose disconnects it; a second
 * Dispose does nothing.
 */
using System;

namespace Nirvana
{
    public sealed class SignalHandle : IDisposable
    {
        private Action disconnect;

        public SignalHandle(Action disconnect)
        {
            this.disconnect = disconnect;
        }

        public void Dispose()
        {
            var d = disconnect;
            disconnect = null;
            d?.Invoke();
        }
    }
}

using Lanralor.Processing.Interfaces;

namespace Lanralor.Processing
{
    /// <summary>
    /// Runs the derived type's own cleanup once, on the first Dispose call; later calls do
    /// nothing.
    /// </summary>
    public abstract class DisposableObject : IDisposableObject
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            Disposing();
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        public abstract void Disposing();
    }
}

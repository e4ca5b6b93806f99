/*
 * Extends IDisposable with a separate Disposing method for an implementer's own cleanup.
 */
namespace Lanralor.Processing.Interfaces
{
    using System;

    public interface IDisposableObject : IDisposable
    {
        void Disposing();
    } 
}

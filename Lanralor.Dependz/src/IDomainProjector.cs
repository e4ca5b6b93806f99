using Got.Libraries;

using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz
    {
    /// <summary>
    /// This interface represents a set of methods that are implemented by IScript classes that get
    /// mapped onto DomainProjectors in Configuration.
    /// 
    /// The Implementation-Specific Scripting mechanism using this interface is fully described in the file:
    /// 
    ///     Color\Configuration\ImplementationSpecificScripting.cs
    ///
    /// </summary>
    public interface IDomainProjector : IScript
        {
        /// <summary>
        /// Lifecycle: validate, initialize global state, then initialize state once per frame.
        /// </summary>
        void Validate( IFluonConfiguration fc );

        void InitializeGlobalState( IFluonConfiguration fc );

        void InitializeFrameState( IFluonConfiguration fc );

        /// <summary>
        /// Maps a pixel's domain point into the space that is computed.
        /// </summary>
        Mdn Project( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x );
        }
    }

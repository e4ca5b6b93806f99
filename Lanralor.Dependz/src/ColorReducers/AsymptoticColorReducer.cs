namespace Lanralor.Dependz.ColorReducers
{
    /// <summary>
    /// Provides the base abstract class for a color reducer that brings any non-negative value
    /// asymptotically into the unitary interval, so it accepts values above 1.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class AsymptoticColorReducer<TScriptConfiguration> : ColorReducer<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        public override bool SupportsSupraunitaryInputValues => true;

        public override double ReduceToUnitary( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, IColorReducerConfiguration crp, double x )
            => ReduceAsymptoticallyToUnitary( fx, fc, crp, x );

        protected abstract double ReduceAsymptoticallyToUnitary( IFluonContext fx, IFluonConfiguration fc, IColorReducerConfiguration crp, double x );
    }
}

namespace Lanralor.Dependz.ColorReducers
{
    /// <summary>
    /// Provides the base abstract class for a color reducer that reshapes a value already in the
    /// unitary interval, so it does not accept values above 1.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class NonLinearOnUnitaryColorReducer<TScriptConfiguration> : ColorReducer<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        public override bool SupportsSupraunitaryInputValues => false;

        public override double ReduceToUnitary( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, IColorReducerConfiguration crp, double x )
            => ApplyNonLinearUnitary( fx, fc, crp, x );

        protected abstract double ApplyNonLinearUnitary( IFluonContext fx, IFluonConfiguration fc, IColorReducerConfiguration crp, double x );
    }
}

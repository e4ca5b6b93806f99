/*
 * Reduces a value to the unit range through MathLib.ScaleUnitaryMirrored with S1 and S2, after
 * Validate has required both to lie strictly between 0 and 1.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.ColorReducers
{
    public class ScaleUnitaryMirrored : ColorReducer<DummyScriptConfiguration>
    {
        public override string Description => "rs.ScaleUnitaryMirrored( s1, s2 )";

        /// <summary>
        /// Reports that this reducer does not accept input values above 1.
        /// </summary>
        public override bool SupportsSupraunitaryInputValues => false;

        public override void Validate(IFluonConfiguration fc, IColorReducerConfiguration crp)
        {
            base.Validate(fc, crp);

            // The bounds are exclusive, so S1 or S2 equal to 0 or 1 throws, with the message
            // prefixed by the reducer's Name.
            if(crp.S1 <= 0 || crp.S1 >= 1)
            {
                throw new ArgumentException(crp.Name + ": crp.S1 <= 0 || crp.S1 >= 1");
            }

            if (crp.S2 <= 0 || crp.S2 >= 1)
            {
                throw new ArgumentException(crp.Name + ": crp.S2 <= 0 || crp.S2 >= 1");
            }
        }

        public override double ReduceToUnitary(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, IColorReducerConfiguration crp, double x)
        {
            return Got.Libraries.MathLib.ScaleUnitaryMirrored(x, crp.S1, crp.S2);
        }
    }
}

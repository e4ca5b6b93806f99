/*
 * Holds the settings for a color reducer selected by script name, extending
 * ColorReducerConfiguration. Name and ScriptConfiguration are overridden only to attach the
 * InfiniteRange editor types and the AutoRecolorOnConfigurationChange marker. All four
 * constructors pass their arguments straight to the base.
 */
using Got.Libraries;
using Got.Libraries.Extensions;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Lanralor.Dependz.Configuration;


namespace Lanralor.Processing
{
    public class InfiniteRangeColorReducerConfiguration : ColorReducerConfiguration
    {
        /// <summary>
        /// Stays null until Name is assigned or first read; the getter substitutes NameDef at that
        /// point.
        /// </summary>
        private string _Name = null;


        [DefaultValue(NameDef)]
        [NotifyParentProperty(true)]
        [System.ComponentModel.Editor(typeof(InfiniteRangeColorReducerNamePropertyEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ScriptFileNameTypeConverter))]
        [AutoRecolorOnConfigurationChange]
        [Description("Reducer of any real number to a unitary number (within [0...1]). This should be treated as a compressor or repeater function, although this isn't a requirement and it's not enforced. If this value is modified, the fluon is recolored instead of regenerated.")]
        public override string Name
        {
            get
            {
                // If nothing was assigned, the first read stores NameDef in _Name, so every later
                // read returns that same value until the setter replaces it.
                return _Name ??= NameDef;
            }
            set
            {
                // An empty name throws ArgumentException before anything is stored, keeping the
                // earlier value.
                if (value.IsEmpty())
                    throw new ArgumentException("Name is empty");
                _Name = value;
            }
        }
        
        /// <summary>
        /// Backed by an ordinary auto-property; only the editor type, the recolor marker and
        /// ReadOnly(true) differ from the base member.
        /// </summary>
        [ReadOnly(true)]
        [System.ComponentModel.Editor(typeof(InfiniteRangeColorReducerScriptConfigurationEditor), typeof(UITypeEditor))]
        [AutoRecolorOnConfigurationChange]
        public override string ScriptConfiguration { get; set; }


        public InfiniteRangeColorReducerConfiguration() : base() { }


        public InfiniteRangeColorReducerConfiguration(
            bool isActive) : base(isActive)
        {
        }

        public InfiniteRangeColorReducerConfiguration(
            bool isActive,
            string name) : base(isActive, name)
        {            
        }

        /// <summary>
        /// The numeric arguments are forwarded unchanged, and any validation is left to the base
        /// constructor.
        /// </summary>
        public InfiniteRangeColorReducerConfiguration(
            bool isActive,
            string name,
            double s1,
            double s2,
            int frequency,
            double paletteCoverage) : base(isActive, name, s1, s2, frequency, paletteCoverage)
        {
        }
    }
}

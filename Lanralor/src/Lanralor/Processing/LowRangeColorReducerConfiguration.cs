/*
 * Holds the settings for a color reducer chosen by script name, built on
 * ColorReducerConfiguration. Overriding Name and ScriptConfiguration lets this class attach its
 * LowRange editor types and the AutoRecolorOnConfigurationChange marker. The constructors add no
 * logic of their own and forward everything to the base.
 */
using Got.Libraries;
using Got.Libraries.Extensions;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Lanralor.Dependz.Configuration;


namespace Lanralor.Processing
{
    public class LowRangeColorReducerConfiguration : ColorReducerConfiguration
    {
        /// <summary>
        /// Null marks a name that was never set; the getter replaces it with NameDef when Name is
        /// first read.
        /// </summary>
        private string _Name = null;


        [DefaultValue(NameDef)]
        [NotifyParentProperty(true)]
        [System.ComponentModel.Editor(typeof(LowRangeColorReducerNamePropertyEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ScriptFileNameTypeConverter))]
        [AutoRecolorOnConfigurationChange]
        [Description("Reducer of any real number to a unitary number (within [0...1]). This should be treated as a compressor or repeater function, although this isn't a requirement and it's not enforced. If this value is modified, the fluon is recolored instead of regenerated.")]
        public override string Name
        {
            get
            {
                // Example: if _Name is null, reading Name stores NameDef and returns it, and later
                // reads return that stored string until a new name is assigned.
                return _Name ??= NameDef;
            }
            set
            {
                // Assigning an empty string throws ArgumentException, and _Name keeps its prior
                // value.
                if (value.IsEmpty())
                    throw new ArgumentException("Name is empty");
                _Name = value;
            }
        }

        /// <summary>
        /// A plain auto-property whose override only adds this class's editor type, the recolor
        /// marker and ReadOnly(true).
        /// </summary>
        [ReadOnly(true)]
        [System.ComponentModel.Editor(typeof(LowRangeColorReducerScriptConfigurationEditor), typeof(UITypeEditor))]
        [AutoRecolorOnConfigurationChange]
        public override string ScriptConfiguration { get; set; }

        public LowRangeColorReducerConfiguration() : base() { }


        public LowRangeColorReducerConfiguration(
            bool isActive) : base(isActive)
        {
        }

        public LowRangeColorReducerConfiguration(
            bool isActive,
            string name) : base(isActive, name)
        {            
        }

        /// <summary>
        /// s1, s2, frequency and paletteCoverage are handed to the base as given, with no checks in
        /// this class.
        /// </summary>
        public LowRangeColorReducerConfiguration(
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

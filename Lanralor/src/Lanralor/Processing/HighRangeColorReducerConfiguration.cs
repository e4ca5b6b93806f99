/*
 * Holds the settings for one color reducer picked by script name, layered on
 * ColorReducerConfiguration. The Name and ScriptConfiguration overrides attach this class's own
 * UITypeEditor types and the AutoRecolorOnConfigurationChange marker. Each constructor only
 * forwards its arguments to the base.
 */
using Got.Libraries;
using Got.Libraries.Extensions;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Lanralor.Dependz.Configuration;


namespace Lanralor.Processing
{
    public class HighRangeColorReducerConfiguration : ColorReducerConfiguration
    {
        /// <summary>
        /// Null means no name has been assigned yet, and the Name getter fills it in on the first
        /// read.
        /// </summary>
        private string _Name = null;


        [DefaultValue(NameDef)]
        [NotifyParentProperty(true)]
        [System.ComponentModel.Editor(typeof(HighRangeColorReducerNamePropertyEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ScriptFileNameTypeConverter))]
        [AutoRecolorOnConfigurationChange]
        [Description("Reducer of any real number to a unitary number (within [0...1]). This should be treated as a compressor or repeater function, although this isn't a requirement and it's not enforced. If this value is modified, the fluon is recolored instead of regenerated.")]
        public override string Name
        {
            get
            {
                // With _Name null, the first read stores NameDef in _Name and returns it; later
                // reads return that stored value until the setter replaces it.
                return _Name ??= NameDef;
            }
            set
            {
                // An empty value throws ArgumentException before assignment, so the previously
                // stored name stays in place.
                if (value.IsEmpty())
                    throw new ArgumentException("Name is empty");
                _Name = value;
            }
        }

        /// <summary>
        /// Storage is a plain auto-property; the override exists to attach this class's editor
        /// type, the recolor marker and ReadOnly(true).
        /// </summary>
        [ReadOnly(true)]
        [System.ComponentModel.Editor(typeof(HighRangeColorReducerScriptConfigurationEditor), typeof(UITypeEditor))]
        [AutoRecolorOnConfigurationChange]
        public override string ScriptConfiguration { get; set; }


        public HighRangeColorReducerConfiguration() : base() { }


        public HighRangeColorReducerConfiguration(
            bool isActive) : base(isActive)
        {
        }

        public HighRangeColorReducerConfiguration(
            bool isActive,
            string name) : base(isActive, name)
        {            
        }

        /// <summary>
        /// s1, s2, frequency and paletteCoverage go to the base unchanged, and no range checks
        /// happen here.
        /// </summary>
        public HighRangeColorReducerConfiguration(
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

using Got.Libraries;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Lanralor.Dependz.Configuration
{
    /// <summary>
    /// Base class of the settings of one script. It records its own type name in
    /// ScriptConfigurationTypeName, which ScriptBase checks before deserializing stored text.
    /// </summary>
    public abstract class ScriptConfiguration : IScriptConfiguration
    {
        protected ScriptConfiguration()
        {
            ScriptConfigurationTypeName = GetType().Name;
        }

        [Browsable( false )]
        public string ScriptConfigurationTypeName { get; set; }

        /// <summary>
        /// Text that tells what the script settings are for.
        /// </summary>
        [JsonIgnore]
        public virtual string ScriptDescription => "";

        public virtual void Validate( IFluonConfiguration fc )
        {
            // Do nothing: Nothing to validate
        }

        /// <summary>
        /// The editor passes the fluon configuration as the validation context.
        /// </summary>
        void IEditableConfiguration.Validate( object validationContext ) => Validate( validationContext as IFluonConfiguration );

        /// <summary>
        /// The settings are values, so a shallow copy is independent of the original.
        /// </summary>
        public virtual IEditableConfiguration CloneEditableConfiguration() => (IEditableConfiguration)MemberwiseClone();

        public virtual void OnBeginEdit()
        {
        }

        public virtual void OnEndEdit()
        {
        }
    }
}

/*
 * Base class for every script. It keeps one typed script configuration, stored as JSON text. The
 * text is read and written only through GetScriptConfigurationText and SetScriptConfigurationText,
 * which subclasses map to a field of the fluon configuration or of the container. Loading parses
 * the text, checks its ScriptConfigurationTypeName against the configuration type, and either
 * deserializes it or falls back to a new default instance. The two Set methods validate a
 * configuration, cache it and write it back as JSON. SetScriptConfiguration changes only the
 * cached object, so one of the loading or Set methods must run before it.
 */
using Lanralor.Dependz.Configuration;
using Got.Libraries;
using Newtonsoft.Json.Linq;
using System;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Represents the base class for all scripts.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class ScriptBase<TScriptConfiguration> : IScript
        where TScriptConfiguration : class,
        IScriptConfiguration
    {
        /// <summary>
        /// Assigned only by InitializeFluonGenerationContext and the two Set methods. It stays null
        /// for DummyScriptConfiguration.
        /// </summary>
        protected TScriptConfiguration CachedScriptConfiguration    { get; private set; }
        protected TScriptConfiguration SC                           => CachedScriptConfiguration;

        public virtual string Description => null;

        /// <summary>
        /// Walks up the base types and returns the type that derives directly from ScriptBase. For
        /// X : MdnReducerWithAccumulator&lt;C&gt; : MdnReducer&lt;C&gt; : ScriptBase&lt;C&gt;, self
        /// moves from X to MdnReducerWithAccumulator&lt;C&gt; and then to MdnReducer&lt;C&gt;. The
        /// next type is named like ScriptBase&lt;&gt;, so MdnReducer&lt;C&gt; is returned. Only
        /// names are compared, not namespaces or generic arguments.
        /// </summary>
        public Type GetScriptCategory()
        {
            var self = GetType();

            for( Type type = self.BaseType; type != null; type = type.BaseType )
                if( type.Name == typeof( ScriptBase<> ).Name )
                    return self;
                else
                    self = type;

            return null;
        }

        public virtual void InitializeFluonGenerationContext( IFluonConfiguration fc, IScriptConfigurationContainer container, bool validateScriptConfiguration )
        {
            CachedScriptConfiguration = ( TScriptConfiguration )LoadScriptConfigurationFromFluonConfiguration( fc, container, validateScriptConfiguration );
        }

        public IScriptConfiguration LoadScriptConfigurationFromFluonConfiguration( IFluonConfiguration fc, IScriptConfigurationContainer container, bool validate )
        {
            Type type = typeof( TScriptConfiguration );

            if( type == typeof( DummyScriptConfiguration ) )
                return null;

            string scriptConfigurationText = GetScriptConfigurationText( fc, container );

            if( TextUtil.HasText( scriptConfigurationText ) )
            {
                var jObj = JObject.Parse( scriptConfigurationText );
                string scriptConfigurationTypeName = jObj.GetValue( "ScriptConfigurationTypeName" ).Value<string>();

                // The type name is compared case-sensitively with the simple type name, without
                // the namespace. Text for another configuration type is ignored and replaced by
                // the default below.
                if( string.Equals( scriptConfigurationTypeName, type.Name ) )
                {
                    var sc = JsonSerialization.Deserialize<TScriptConfiguration>( scriptConfigurationText );

                    if( validate )
                        sc.Validate( fc );

                    return sc;
                }
            }

            // The default instance is used for empty text or a type-name mismatch. Unlike
            // deserialized text, it is returned without Validate.
            return Activator.CreateInstance<TScriptConfiguration>();
        }

        public IScriptConfiguration SetScriptConfigurationInFluonConfiguration( IFluonConfiguration fc, IScriptConfigurationContainer container, IScriptConfiguration configuration )
        {
            if( typeof( TScriptConfiguration ) == typeof( DummyScriptConfiguration ) )
            {
                // Writes empty text so that no stale JSON from an earlier script is left in the
                // store.
                SetScriptConfigurationText( fc, container, "" );
                return null;
            }

            // Validation runs before caching and writing. If it throws, the cached object and the
            // stored text are left untouched.
            configuration.Validate( fc );

            CachedScriptConfiguration = ( TScriptConfiguration )configuration;
            string scriptConfigurationText = JsonSerialization.Serialize( CachedScriptConfiguration );

            SetScriptConfigurationText( fc, container, scriptConfigurationText );

            return CachedScriptConfiguration;
        }

        public IScriptConfiguration SetNewScriptConfigurationInFluonConfiguration( IFluonConfiguration fc, IScriptConfigurationContainer container )
        {
            if( typeof( TScriptConfiguration ) == typeof( DummyScriptConfiguration ) )
            {
                SetScriptConfigurationText( fc, container, "" );
                return null;
            }

            var newScriptConfiguration = Activator.CreateInstance<TScriptConfiguration>();

            newScriptConfiguration.Validate( fc );
            CachedScriptConfiguration = newScriptConfiguration;
            var scriptConfigurationText = JsonSerialization.Serialize( CachedScriptConfiguration );

            SetScriptConfigurationText( fc, container, scriptConfigurationText );

            return CachedScriptConfiguration;
        }

        /// <summary>
        /// Sets a public property on the cached object by reflection. The stored JSON is not
        /// rewritten here.
        /// </summary>
        public void SetScriptConfiguration( string propertyName, object propertyValue )
        {
            // SC is null for DummyScriptConfiguration or before any initializing call.
            if( SC == null )
                throw new InvalidOperationException( $"Script \"{GetType().Name}\" can't set the property \"{propertyName}\" on a" +
                    $" null script configuration. You are probably using two incompatible scripts." );

            var property = SC.GetType().GetProperty( propertyName );

            property.SetValue( SC, propertyValue );
        }

        protected abstract string GetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container );
        protected abstract void SetScriptConfigurationText( IFluonConfiguration fc, IScriptConfigurationContainer container, string configuration );
    }
}

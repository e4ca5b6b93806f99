/*
 * Base for settings objects that persist themselves as JSON text through JsonSerialization;
 * FileName and IsModified stay out of the JSON and are hidden from property grids. Load builds an
 * instance of a given derived type from a file, or a fresh one from its parameterless constructor.
 * It then runs the OnConfigurationLoaded hook before assigning FileName and clearing IsModified,
 * so the hook cannot rely on FileName. Save writes through a temporary file, SaveCopy writes
 * elsewhere without touching that state, and HasChanges compares serialized text.
 */
namespace Got.Libraries
{
	using System;
	using System.IO;
	using System.ComponentModel;

	public abstract class ConfigurationFile
	{
		private string _FileName = null;
		private bool _IsModified = false;

		public ConfigurationFile() { }
		public ConfigurationFile(
			string fileName
		)
		{
			FileName = fileName;
		}

		[Browsable(false)]
		[Newtonsoft.Json.JsonIgnore()]
		public string FileName
		{
			get
			{
				return _FileName;
			}
			set
			{
				if(value == null || value == "") {
					throw new System.ArgumentNullException(
						"FileName");
				}
				_FileName = value;
			}
		}

		[Browsable(false)]
		[Newtonsoft.Json.JsonIgnore()]
		public bool IsModified
		{
			get
			{
				return _IsModified;
			}
			set
			{
				_IsModified = value;
			}
		}

		protected abstract void OnConfigurationLoaded();

		/// <summary>
		/// A null instance to compare with counts as changed; otherwise both objects are serialized
		/// and their JSON texts compared, so only serialized properties take part.
		/// </summary>
		public bool HasChanges(
			ConfigurationFile configurationFile)
		{
			if (configurationFile == null) {
				return true;
			}
			var serz =
				JsonSerialization.Serialize(
					this);
			var serzComparable =
				JsonSerialization.Serialize(
					configurationFile);
			return
				TextUtil.Different(
					serz,
					serzComparable);
		}

		public void Save(
		   string fileName)
		{
			// A null or empty argument keeps the current FileName, so Save(null) rewrites the file
			// that was loaded.
			if (
				fileName != null
				&&
				fileName != ""
			) {
				FileName = fileName;
			}
			if (
				FileName == null
				||
				FileName == ""
			) {
				throw new ArgumentNullException("FileName");
			}
			try
			{
				// Writing a temporary file first means a failure while serializing or writing
				// leaves the target file as it was; IsModified is cleared only after the copy
				// succeeds.
				string tempFileName = Path.GetTempFileName();
				try
				{
					var serz =
						JsonSerialization.Serialize(
							this);
					File.WriteAllText(
						tempFileName,
						serz);
					System.IO.File.Copy(
						tempFileName,
						FileName,
						true);
					IsModified = false;
				}
				finally
				{
					try
					{
						System.IO.File.Delete(
							tempFileName);
					}
					catch {}
				}
			}
			catch (Exception x)
			{
				throw new ApplicationException(
					"Failed to save the configuration file \"" + FileName + "\".",
					x);
			}
		}

		public void SaveCopy(
			string fileName)
		{
			if (
				fileName == null
				||
				fileName == ""
				) {
				throw new ArgumentNullException("fileName");
			}
			try
			{
				var serz =
					JsonSerialization.Serialize(
						this);
				File.WriteAllText(
					fileName,
					serz);
			}
			catch (Exception x)
			{
				throw new ApplicationException(
					"Failed to save the configuration file \"" + fileName + "\".",
					x);
			}
		}

		public static ConfigurationFile Load(
			string fileName,
			Type type,
			bool returnBlankOnException = true)
		{
			if (
				fileName == null
				||
				fileName == ""
				) {
				throw new ArgumentNullException("fileName");
			}
			if (type == null) {
				throw new ArgumentNullException("type");
			}
			ConfigurationFile cfg = null;

			try
			{
				var fi = new System.IO.FileInfo(fileName);
				// When returnBlankOnException is true, a missing or zero-length file is not read
				// and falls through to a blank instance; when false, reading is always attempted
				// and any failure is rethrown.
				if(
					!returnBlankOnException
					||
					(fi.Exists && fi.Length > 0)
				) {
					cfg =
						(ConfigurationFile)
						JsonSerialization.Deserialize(
							File.ReadAllText(
								fileName),
							type);
				}
			}
			catch (Exception x)
			{
				if (returnBlankOnException) {
					Instrumentation.LogManager.Add(
						"",	// no info for a client to report,
							// so keep all in an application-log file
						x);
				} else {
					throw ;
				}
			}

			// Also reached when the JSON deserializes to null; type needs a public parameterless
			// constructor and must derive from ConfigurationFile, or the creation or cast throws.
			if(cfg == null) {
				cfg =
					(ConfigurationFile)
					Activator.CreateInstance(
						type);
			}

			cfg.OnConfigurationLoaded();
			cfg.FileName = fileName;
			cfg.IsModified = false;
			return cfg;
		}
	}
}

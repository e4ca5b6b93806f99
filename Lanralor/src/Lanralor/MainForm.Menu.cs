using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Got.Libraries;
using Got.Libraries.Forms;

using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Processing;

using Newtonsoft.Json;

namespace Lanralor
{
    /// <summary>
    /// The main menu: new, open and save of fluon configurations, their editor with live update of
    /// the shown fluon, and the application settings. A failure is shown by the program's thread
    /// exception handler and ends the job.
    /// </summary>
    public partial class MainForm
    {
        private const int ConfigurationFormWidth = 700;
        private const int ConfigurationFormHeight = 760;

        private MenuStrip MainMenu;
        /// <summary>
        /// A copy of the configuration as last created, opened or saved; unsaved changes are told
        /// against it.
        /// </summary>
        private FluonConfiguration? SavedFluonConfiguration;

        private bool HasUnsavedChanges => this.FAS.FluonConfiguration.IsModified || this.FAS.FluonConfiguration.HasChanges(this.SavedFluonConfiguration);

        /// <summary>
        /// The shown fluon follows the edits only while it is no wider than the settings allow.
        /// </summary>
        private bool CanAutoUpdateFluon => this.FAS.FluonResult != null && this.FAS.FluonResult.RenderWidth <= this.FAS.AppConfiguration.MaxRenderWidthForAutoUpdateImageInt;

        private void InitializeMenu()
        {
            var fileMenuItem = new ToolStripMenuItem("&File");
            fileMenuItem.DropDownItems.Add(new ToolStripMenuItem("&New", null, NewMenuItem_Click, Keys.Control | Keys.N));
            fileMenuItem.DropDownItems.Add(new ToolStripMenuItem("&Open...", null, OpenMenuItem_Click, Keys.Control | Keys.O));
            fileMenuItem.DropDownItems.Add(new ToolStripMenuItem("&Save", null, (sender, e) => this.SaveFluonConfiguration(false), Keys.Control | Keys.S));
            fileMenuItem.DropDownItems.Add(new ToolStripMenuItem("Save &As...", null, (sender, e) => this.SaveFluonConfiguration(true)));
            var editMenuItem = new ToolStripMenuItem("&Edit");
            editMenuItem.DropDownItems.Add(new ToolStripMenuItem("&Fluon configuration...", null, EditFluonConfigurationMenuItem_Click, Keys.F4));
            editMenuItem.DropDownItems.Add(new ToolStripMenuItem("&Application settings...", null, EditAppConfigurationMenuItem_Click));

            this.MainMenu = new MenuStrip();
            this.MainMenu.Items.Add(fileMenuItem);
            this.MainMenu.Items.Add(editMenuItem);
            // Added after the top panel, the menu is docked first, above it.
            this.Controls.Add(this.MainMenu);
            this.MainMenuStrip = this.MainMenu;

            this.Load += (sender, e) => this.SavedFluonConfiguration = (FluonConfiguration)this.FAS.FluonConfiguration.Clone();
            this.FormClosing += (sender, e) => e.Cancel = !this.QuerySaveUnsavedChanges();
        }

        private void ReplaceFluonConfiguration(FluonConfiguration fluonConfiguration)
        {
            this.FAS.FluonConfiguration = fluonConfiguration;
            this.SavedFluonConfiguration = (FluonConfiguration)fluonConfiguration.Clone();
        }

        /// <summary>
        /// Asks before unsaved changes are dropped: yes saves them, no drops them, and cancel (or a
        /// save that does not happen) keeps them and gives false.
        /// </summary>
        private bool QuerySaveUnsavedChanges()
        {
            if (!this.HasUnsavedChanges)
            {
                return true;
            }

            var fileName = this.FAS.FluonConfiguration.FileName;
            switch (MsgUtil.QueryYesNoCancel($"Save the changes of the fluon configuration \"{(TextUtil.HasText(fileName) ? Path.GetFileName(fileName) : "(new)")}\"?", ""))
            {
                case DialogResult.Yes: return this.SaveFluonConfiguration(false);
                case DialogResult.No: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Saves under the configuration's file name; a new configuration, or Save As, asks for the
        /// name first. Gives false when nothing was saved.
        /// </summary>
        private bool SaveFluonConfiguration(bool askFileName)
        {
            var fluonConfiguration = this.FAS.FluonConfiguration;
            var fileName = fluonConfiguration.FileName;
            if (askFileName || TextUtil.IsEmpty(fileName))
            {
                using var dialog = new SaveFileDialog { Filter = FluonConfiguration.FileNameFilterName, DefaultExt = FluonConfiguration.FileNameExt, OverwritePrompt = false };
                if (TextUtil.HasText(fileName))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(fileName);
                    dialog.FileName = Path.GetFileName(fileName);
                }
                if (dialog.ShowDialog(this) != DialogResult.OK || (File.Exists(dialog.FileName) && !MsgUtil.QueryOverwrite(dialog.FileName, false)))
                {
                    return false;
                }
                fileName = dialog.FileName;
            }

            fluonConfiguration.Save(fileName);
            this.SavedFluonConfiguration = (FluonConfiguration)fluonConfiguration.Clone();
            this.MB.ReportFluonConfigurationNameAndChangedStatus();
            return true;
        }

        private void NewMenuItem_Click(object? sender, EventArgs e)
        {
            if (this.QuerySaveUnsavedChanges())
            {
                var appConfiguration = this.FAS.AppConfiguration;
                this.ReplaceFluonConfiguration(FluonConfiguration.GetNewFilledToCapacity(appConfiguration.Project, appConfiguration.Author, appConfiguration.NftDecryptionKeyPrefix, appConfiguration.License));
            }
        }

        private void OpenMenuItem_Click(object? sender, EventArgs e)
        {
            if (!this.QuerySaveUnsavedChanges())
            {
                return;
            }

            using var dialog = new OpenFileDialog { Filter = FluonConfiguration.FileNameFilterName };
            var fileName = this.FAS.FluonConfiguration.FileName;
            if (TextUtil.HasText(fileName))
            {
                dialog.InitialDirectory = Path.GetDirectoryName(fileName);
            }
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this.ReplaceFluonConfiguration(FluonConfigurationExtensions.LoadFluonConfiguration(dialog.FileName));
            }
        }

        /// <summary>
        /// The form edits a copy, which replaces the active configuration on OK. The shown fluon
        /// follows the edits; on cancel it is brought back to the active configuration.
        /// </summary>
        private void EditFluonConfigurationMenuItem_Click(object? sender, EventArgs e)
        {
            var fluonConfiguration = this.FAS.FluonConfiguration;
            using var form = new ConfigurationForm(ConfigurationFormWidth, ConfigurationFormHeight, true, fluonConfiguration, actionOnChangeValue: this.FluonConfigurationForm_ChangeValue, setScriptConfigurationEditorActionsOnChangeValue: true);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                var editedFluonConfiguration = (FluonConfiguration)form.Configuration;
                editedFluonConfiguration.IsModified = fluonConfiguration.IsModified || editedFluonConfiguration.HasChanges(fluonConfiguration);
                this.FAS.FluonConfiguration = editedFluonConfiguration;
                this.UpdateFluonAfterEdit(fluonConfiguration, editedFluonConfiguration);
            }
            else
            {
                this.UpdateFluonAfterEdit((FluonConfiguration)form.Configuration, fluonConfiguration);
            }
        }

        /// <summary>
        /// A property marked for recoloring recolors the shown fluon, one marked for rendering
        /// generates it again.
        /// </summary>
        private void FluonConfigurationForm_ChangeValue(IEditableConfiguration originalConfiguration, IEditableConfiguration configuration, PropertyDescriptor propertyDescriptor)
        {
            if (!this.CanAutoUpdateFluon)
            {
                return;
            }

            if (propertyDescriptor.Attributes[typeof(AutoRecolorOnConfigurationChangeAttribute)] != null)
            {
                this.RecolorFluon((IFluonConfiguration)configuration, false);
            }
            else if (propertyDescriptor.Attributes[typeof(AutoRenderOnConfigurationChangeAttribute)] != null)
            {
                this.GenerateFluonAgain((IFluonConfiguration)configuration);
            }
        }

        /// <summary>
        /// Brings the shown fluon from one configuration to the other: a recolor when they differ
        /// only in what allows a recolor, else a new generation.
        /// </summary>
        private void UpdateFluonAfterEdit(FluonConfiguration shownFluonConfiguration, FluonConfiguration fluonConfiguration)
        {
            if (!this.CanAutoUpdateFluon || !fluonConfiguration.HasChanges(shownFluonConfiguration))
            {
                return;
            }

            // The comparison overwrites the recolor-only properties of the instance it runs on.
            if (((FluonConfiguration)shownFluonConfiguration.Clone()).HasChangesAfterIgnoringPropertiesThatAllowOnlyRecolor(fluonConfiguration))
            {
                this.GenerateFluonAgain(fluonConfiguration);
            }
            else
            {
                this.RecolorFluon(fluonConfiguration, false);
            }
        }

        /// <summary>
        /// A generation still running is stopped, so the picture ends with the latest edit.
        /// </summary>
        private void GenerateFluonAgain(IFluonConfiguration fluonConfiguration)
        {
            this.MB.StopFluonGeneration();
            this.GenerateFluon(fluonConfiguration, null, false, false, false, false, false, false, false, false, false, false, null);
        }

        /// <summary>
        /// The whole program holds the one settings object, so the edited copy is copied into it
        /// before it is saved.
        /// </summary>
        private void EditAppConfigurationMenuItem_Click(object? sender, EventArgs e)
        {
            var appConfiguration = this.FAS.AppConfiguration;
            using var form = new ConfigurationForm(ConfigurationFormWidth, ConfigurationFormHeight, true, appConfiguration);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                JsonConvert.PopulateObject(JsonSerialization.Serialize(form.Configuration), appConfiguration);
                appConfiguration.Save(null);
            }
        }
    }
}

/*
 * Shows an editable copy of a configuration in a property grid as a modal dialog and reports edits
 * back through optional callbacks. The constructor makes two clones, binds the second to the grid,
 * and registers one change handler with the slider editor's table and, if asked, with the static
 * script editor hook. Load starts the edit and restores a stored layout. Shown paints the form and
 * then runs the loaded callback. Edits from the grid, the sliders and the script editor all reach
 * the same handler. Okay ends the edit, validates and notifies before closing, and closing
 * unregisters the hooks and saves the layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lanralor.Processing;
using Lanralor.Processing.Libraries;
using Got.Libraries.Instrumentation;
using Got.Libraries.PropertyGrid;

namespace Got.Libraries.Forms
{
#pragma warning disable 1591

    /// <summary>
    /// Callers read the result from Configuration after the dialog closes with OK, because the
    /// object passed in is never edited.
    /// </summary>
    public class ConfigurationForm : Form
    {
        /// <summary>
        /// Static, so one table is shared by every instance of this form, with entries keyed by the
        /// edited copy.
        /// </summary>
        private static readonly KeyedSingletons<FormLayoutSettings> FormLayouts = new KeyedSingletons<FormLayoutSettings>();
        /// <summary>
        /// Set once in the constructor and never bound to the grid, so it stays as it was when the
        /// form opened.
        /// </summary>
        private readonly IEditableConfiguration OriginalConfiguration;
        /// <summary>
        /// Passed unchanged to Validate when Okay is pressed. It may be null, since it defaults to
        /// null.
        /// </summary>
        private readonly object ValidationContext;
        private readonly Action<IEditableConfiguration> ActionOnConfigurationLoaded;
        private readonly Action<IEditableConfiguration> ActionOnNewConfiguration;
        private readonly Action<IEditableConfiguration, IEditableConfiguration, PropertyDescriptor> ActionOnChangeValue;
        /// <summary>
        /// Records whether this form claimed the static script editor hook, so OnClosing clears the
        /// hook only in that case.
        /// </summary>
        private readonly Boolean SetScriptConfigurationEditorActionsOnChangeValue;
        /// <summary>
        /// The edited copy, and the same instance for the whole life of the form. The grid and the
        /// slider hook write into it.
        /// </summary>
        private readonly IEditableConfiguration _Configuration;
        private IContainer components;
        private Button OkayButton;
        private Panel panel1;
        private System.Windows.Forms.PropertyGrid ConfigurationGrid;
        private Button CancelEditButton;
        private Button CopyConfigurationButton;


        /// <summary>
        /// Every callback is optional. The configuration must not be null.
        /// </summary>
        public ConfigurationForm(
            int formWidth, int formHeight, bool blackColor, IEditableConfiguration configuration,
            Object validationContext = default, Action<IEditableConfiguration> actionOnConfigurationLoaded = default,
            Action<IEditableConfiguration> actionOnNewConfiguration = default,
            Action<IEditableConfiguration, IEditableConfiguration, PropertyDescriptor> actionOnChangeValue = default,
            Boolean setScriptConfigurationEditorActionsOnChangeValue = default)
        {
            // This is checked before any control is created.
            if (configuration is null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }
            // The designer code sets ClientSize, so the size arguments must be applied after it or
            // they would be overwritten.
            InitializeComponent();
            // A width or height of zero or less keeps the designer size of 484 by 461 client
            // pixels.
            if (formWidth > 0)
            {
                // Width and Height set the outer size, borders and title bar included. A formWidth
                // of 600 gives a window 600 pixels wide, with a narrower client area.
                Width = formWidth;
            }
            if (formHeight > 0)
            {
                Height = formHeight;
            }

            // The dark theme runs after the designer code, so it overrides the designer's grid
            // line colour and the buttons' System flat style.
            if (blackColor)
            {
                // Three greys from light to dark: color1 for the view background and commands
                // border, color2 for grid lines, color3 for the view and help borders.
                var color1 = System.Drawing.Color.FromArgb(90, 90, 90);
                var color2 = System.Drawing.Color.FromArgb(70, 70, 70);
                var color3 = System.Drawing.Color.FromArgb(50, 50, 50);
                BackColor = System.Drawing.Color.Black;
                ForeColor = System.Drawing.Color.LightGray;
                ConfigurationGrid.BackColor = System.Drawing.Color.Black;
                ConfigurationGrid.LineColor = color2;
                // The border and splitter colours are set through reflection: Mono's grid has none.
                ConfigurationGrid.CommandsBackColor = System.Drawing.Color.Black;
                ConfigurationGrid.CommandsForeColor = System.Drawing.Color.LightGray;
                // GetProperty returns null when the property does not exist, and the
                // null-conditional call then skips the set instead of throwing.
                typeof(System.Windows.Forms.PropertyGrid).GetProperty(nameof(ConfigurationGrid.CommandsBorderColor))?.SetValue(ConfigurationGrid, color1);
                ConfigurationGrid.CategoryForeColor = System.Drawing.Color.LightGray;
                typeof(System.Windows.Forms.PropertyGrid).GetProperty(nameof(ConfigurationGrid.CategorySplitterColor))?.SetValue(ConfigurationGrid, System.Drawing.Color.LightGray);
                ConfigurationGrid.ViewBackColor = color1;
                ConfigurationGrid.ViewForeColor = System.Drawing.Color.LightGray;
                typeof(System.Windows.Forms.PropertyGrid).GetProperty(nameof(ConfigurationGrid.ViewBorderColor))?.SetValue(ConfigurationGrid, color3);
                ConfigurationGrid.HelpBackColor = System.Drawing.Color.Black;
                ConfigurationGrid.HelpForeColor = System.Drawing.Color.LightGray;
                typeof(System.Windows.Forms.PropertyGrid).GetProperty(nameof(ConfigurationGrid.HelpBorderColor))?.SetValue(ConfigurationGrid, color3);

                // A button in System flat style ignores BackColor, so each button is switched to
                // Flat before it is recoloured.
                OkayButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                OkayButton.BackColor = System.Drawing.Color.DimGray;
                OkayButton.ForeColor = System.Drawing.Color.LightGray;

                CancelEditButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                CancelEditButton.BackColor = System.Drawing.Color.DimGray;
                CancelEditButton.ForeColor = System.Drawing.Color.LightGray;

                CopyConfigurationButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                CopyConfigurationButton.BackColor = System.Drawing.Color.DimGray;
                CopyConfigurationButton.ForeColor = System.Drawing.Color.LightGray;
            }

            ValidationContext = validationContext;
            // Two clones: the caller's object is never edited, OriginalConfiguration keeps the
            // state at open time, and the grid edits only the second copy.
            OriginalConfiguration = configuration.CloneEditableConfiguration();
            // Cloned from OriginalConfiguration instead of the argument, so both copies start from
            // the same state.
            _Configuration = OriginalConfiguration.CloneEditableConfiguration();
            ConfigurationGrid.SelectedObject = Configuration;
            ActionOnConfigurationLoaded = actionOnConfigurationLoaded;
            ActionOnNewConfiguration = actionOnNewConfiguration;
            ActionOnChangeValue = actionOnChangeValue;
            SetScriptConfigurationEditorActionsOnChangeValue = setScriptConfigurationEditorActionsOnChangeValue;
            // Slider edits report through the same path as grid edits. The entry is keyed by the
            // edited copy and is removed in OnClosing.
            SliderPropertyEditor.ActionsOnChangeValue.Set(Configuration, ActionOnChangeGridProperty);

            if (setScriptConfigurationEditorActionsOnChangeValue)
            {
                // The script editor hook is a single static slot, so only one open form may own
                // it. A second form that asks for it fails here.
                if (ScriptConfigurationEditor.ActionOnChangeValue != null)
                {
                    throw new InvalidOperationException("ScriptConfigurationEditor.ActionOnChangeValue != null");
                }
                // The delegate is bound to this instance, so script editor changes reach this
                // form's callback with its two copies.
                ScriptConfigurationEditor.ActionOnChangeValue = ActionOnChangeGridProperty;
            }
        }


        public IEditableConfiguration Configuration
        {
            get { return _Configuration; }
        }


        private void ConfigurationForm_Load(
            Object sender,
            EventArgs e)
        {
            // A failure in OnBeginEdit is only shown. The form still opens.
            try
            {
                Configuration.OnBeginEdit();
            }
            catch (Exception exc)
            {
                // The exception is swallowed once it has been shown.
                ExceptionManager.Show(null, exc, false);
            }
        }


        private void ConfigurationForm_Shown(
            Object sender,
            EventArgs e)
        {
            // The form is painted before the loaded callback runs.
            Refresh();
            // Receives the edited copy and is skipped when no callback was given.
            ActionOnConfigurationLoaded?.Invoke(Configuration);
        }


        /// <summary>
        /// The order is end edit, then validate, then notify. Any exception leaves DialogResult
        /// unset, so the dialog stays open with the edits kept.
        /// </summary>
        private void OkayButton_Click(
            Object sender,
            EventArgs e)
        {
            try
            {
                // End edit runs before Validate, so validation sees the configuration after its
                // end-edit step.
                Configuration.OnEndEdit();
                Configuration.Validate(ValidationContext);

                if (ActionOnNewConfiguration != null)
                {
                    ActionOnNewConfiguration(Configuration);
                }

                // Setting DialogResult on a modal form closes it, which runs OnClosing. Cancel
                // closes through its own DialogResult and skips this method, so Cancel never ends
                // the edit or validates.
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                ExceptionManager.Show(null, exc, false);
            }
        }


        /// <summary>
        /// Single sink for grid edits, slider edits and, when claimed, script editor edits. It does
        /// nothing without ActionOnChangeValue.
        /// </summary>
        private void ActionOnChangeGridProperty(
            PropertyDescriptor propertyDescriptor)
        {
            if (ActionOnChangeValue != null)
            {
                // Listeners get the snapshot from open time and the edited copy, so they can
                // compare the two.
                ActionOnChangeValue(OriginalConfiguration, Configuration, propertyDescriptor);
            }
        }


        private void ConfigurationGrid_PropertyValueChanged(
            Object s,
            PropertyValueChangedEventArgs e)
        {
            // ChangedItem is the grid row that was edited, and its descriptor names the changed
            // property.
            ActionOnChangeGridProperty(e.ChangedItem.PropertyDescriptor);
        }


        private void CopyConfigurationButton_Click(
            Object sender,
            EventArgs e)
        {
            // This serialises the edited copy as it is now, including changes that have not been
            // validated.
            var indentedJson = JsonSerialization.Serialize(Configuration);
            Clipboard.SetText(indentedJson);
        }


        protected override void OnLoad(
            EventArgs e)
        {
            // base.OnLoad raises Load, so OnBeginEdit runs before the stored layout is applied.
            base.OnLoad(e);
            LoadFormLayout();
        }


        /// <summary>
        /// This runs on every close, including Cancel. An exception during cleanup cancels the
        /// close and is shown instead.
        /// </summary>
        protected override void OnClosing(
            CancelEventArgs e)
        {
            // OnClosing runs for Okay, Cancel and the window's close box alike.
            try
            {
                // This raises the Closing event before the hooks are released.
                base.OnClosing(e);
                // Removes the entry that the constructor registered under the same edited copy.
                SliderPropertyEditor.ActionsOnChangeValue.Remove(Configuration);

                if (SetScriptConfigurationEditorActionsOnChangeValue)
                {
                    // The static hook is cleared only if this form set it. This frees it for the
                    // next form.
                    ScriptConfigurationEditor.ActionOnChangeValue = null;
                }

                SaveFormLayout();
            }
            catch (Exception exc)
            {
                // Setting Cancel keeps the dialog open, so the user sees the error and the form
                // stays usable.
                e.Cancel = true;
                ExceptionManager.Show(null, exc);
            }
        }


        private void LoadFormLayout()
        {
            // The first form opened for a configuration records its layout. Later forms restore
            // that stored layout.
            var formLayoutSettings = FormLayouts.Get(Configuration);

            if (formLayoutSettings != null)
            {
                // The settings are passed by ref, so Load may replace the local reference.
                FormLayoutSettings.Load(this, ref formLayoutSettings);
            }
            else
            {
                // Creates the table entry from this form, so SaveFormLayout finds it at close.
                FormLayouts.Set(Configuration, new FormLayoutSettings(this));
            }
        }


        private void SaveFormLayout()
        {
            // This relies on LoadFormLayout having stored an entry for this configuration.
            FormLayouts.Get(Configuration).Save();
        }


        /// <summary>
        /// Standard dispose pattern: components are released only when disposing is true, and the
        /// base class is always called.
        /// </summary>
        protected override void Dispose(
            bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The panel docks at the bottom at 40 pixels high, and the grid fills the rest. Inside the
        /// 5-pixel padding of a 484 by 461 client area this gives 474 by 411 for the grid, since
        /// 461 minus 10 minus 40 is 411. Enter presses Okay and Escape presses Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            OkayButton = new Button();
            panel1 = new Panel();
            CopyConfigurationButton = new Button();
            CancelEditButton = new Button();
            ConfigurationGrid = new System.Windows.Forms.PropertyGrid();
            panel1.SuspendLayout();
            SuspendLayout();

            OkayButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            OkayButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            OkayButton.Location = new System.Drawing.Point(317, 10);
            OkayButton.Name = "OkayButton";
            OkayButton.Size = new System.Drawing.Size(75, 25);
            OkayButton.TabIndex = 0;
            OkayButton.Text = "&Okay";
            OkayButton.Click += OkayButton_Click;

            panel1.Controls.Add(CopyConfigurationButton);
            panel1.Controls.Add(CancelEditButton);
            panel1.Controls.Add(OkayButton);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(5, 416);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(474, 40);
            panel1.TabIndex = 1;

            CopyConfigurationButton.AutoSize = true;
            CopyConfigurationButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            CopyConfigurationButton.Location = new System.Drawing.Point(5, 10);
            CopyConfigurationButton.Name = "CopyConfigurationButton";
            CopyConfigurationButton.Size = new System.Drawing.Size(60, 25);
            CopyConfigurationButton.TabIndex = 4;
            CopyConfigurationButton.Text = "Copy";
            CopyConfigurationButton.Click += CopyConfigurationButton_Click;

            CancelEditButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            CancelEditButton.DialogResult = DialogResult.Cancel;
            CancelEditButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            CancelEditButton.Location = new System.Drawing.Point(397, 10);
            CancelEditButton.Name = "CancelEditButton";
            CancelEditButton.Size = new System.Drawing.Size(75, 25);
            CancelEditButton.TabIndex = 1;
            CancelEditButton.Text = "&Cancel";

            ConfigurationGrid.Dock = DockStyle.Fill;
            ConfigurationGrid.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            ConfigurationGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            ConfigurationGrid.Location = new System.Drawing.Point(5, 5);
            ConfigurationGrid.Name = "ConfigurationGrid";
            ConfigurationGrid.PropertySort = PropertySort.Categorized;
            ConfigurationGrid.Size = new System.Drawing.Size(474, 411);
            ConfigurationGrid.TabIndex = 0;
            ConfigurationGrid.ToolbarVisible = false;
            ConfigurationGrid.PropertyValueChanged += ConfigurationGrid_PropertyValueChanged;

            AcceptButton = OkayButton;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = CancelEditButton;
            ClientSize = new System.Drawing.Size(484, 461);
            Controls.Add(ConfigurationGrid);
            Controls.Add(panel1);
            Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConfigurationForm";
            Padding = new Padding(5);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = " Configuration";
            Load += ConfigurationForm_Load;
            Shown += ConfigurationForm_Shown;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}

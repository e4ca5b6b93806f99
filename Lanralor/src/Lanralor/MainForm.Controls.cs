/*
 * Builds the main window's controls in code and wires their events: a top bar with the mode list,
 * the generate and stop buttons and two labels; a right panel of stacked info labels; the palette
 * picture at the bottom; a scrolling black panel for the fluon picture; and the progress timer.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lanralor
{
    public partial class MainForm
    {
        private Panel TopPanel;
        private ComboBox ModeComboBox;
        private Button GenerateButton;
        private Button StopButton;
        private Label ConfigurationNameLabel;
        private Label StepDetailProgressLabel;
        private Panel InfoPanel;
        private Label ConfigurationInfoLabel;
        private Label MouseInfoLabel;
        private Label GenerationProgressLabel;
        private Label RecoloringProgressLabel;
        private PictureBox PalettePictureBox;
        private Panel FluonPanel;
        private PictureBox FluonPictureBox;
        private System.Windows.Forms.Timer ProgressTimer;

        /// <summary>
        /// The fluon picture sits at the top-left of a scrolling panel and shows the fluon as its
        /// background image, unscaled, so mouse positions over it are pixel coordinates.
        /// </summary>
        private void InitializeComponent()
        {
            TopPanel = new Panel();
            ModeComboBox = new ComboBox();
            GenerateButton = new Button();
            StopButton = new Button();
            ConfigurationNameLabel = new Label();
            StepDetailProgressLabel = new Label();
            InfoPanel = new Panel();
            ConfigurationInfoLabel = new Label();
            MouseInfoLabel = new Label();
            GenerationProgressLabel = new Label();
            RecoloringProgressLabel = new Label();
            PalettePictureBox = new PictureBox();
            FluonPanel = new Panel();
            FluonPictureBox = new PictureBox();
            ProgressTimer = new System.Windows.Forms.Timer();
            SuspendLayout();

            ModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ModeComboBox.Location = new Point(8, 8);
            ModeComboBox.Size = new Size(300, 24);

            GenerateButton.Location = new Point(316, 7);
            GenerateButton.Size = new Size(90, 26);
            GenerateButton.Text = "&Generate";
            GenerateButton.Click += GenerateButton_Click;

            StopButton.Location = new Point(412, 7);
            StopButton.Size = new Size(90, 26);
            StopButton.Text = "&Stop";
            StopButton.Enabled = false;
            StopButton.Click += StopButton_Click;

            ConfigurationNameLabel.AutoSize = true;
            ConfigurationNameLabel.Location = new Point(516, 12);

            StepDetailProgressLabel.AutoSize = true;
            StepDetailProgressLabel.Location = new Point(816, 12);

            TopPanel.Dock = DockStyle.Top;
            TopPanel.Height = 40;
            TopPanel.Controls.Add(ModeComboBox);
            TopPanel.Controls.Add(GenerateButton);
            TopPanel.Controls.Add(StopButton);
            TopPanel.Controls.Add(ConfigurationNameLabel);
            TopPanel.Controls.Add(StepDetailProgressLabel);

            ConfigurationInfoLabel.Dock = DockStyle.Top;
            ConfigurationInfoLabel.Height = 130;
            MouseInfoLabel.Dock = DockStyle.Top;
            MouseInfoLabel.Height = 150;
            GenerationProgressLabel.Dock = DockStyle.Top;
            GenerationProgressLabel.Height = 290;
            RecoloringProgressLabel.Dock = DockStyle.Fill;

            InfoPanel.Dock = DockStyle.Right;
            InfoPanel.Width = 380;
            InfoPanel.Padding = new Padding(6);
            InfoPanel.Controls.Add(RecoloringProgressLabel);
            InfoPanel.Controls.Add(GenerationProgressLabel);
            InfoPanel.Controls.Add(MouseInfoLabel);
            InfoPanel.Controls.Add(ConfigurationInfoLabel);

            PalettePictureBox.Dock = DockStyle.Bottom;
            PalettePictureBox.Height = 48;
            PalettePictureBox.BackColor = Color.DimGray;

            FluonPictureBox.Location = new Point(0, 0);
            FluonPictureBox.Size = Size.Empty;
            FluonPictureBox.BackgroundImageLayout = ImageLayout.None;
            FluonPictureBox.MouseMove += FluonPictureBox_MouseMove;
            FluonPictureBox.MouseLeave += FluonPictureBox_MouseLeave;
            FluonPictureBox.MouseClick += FluonPictureBox_MouseClick;

            FluonPanel.Dock = DockStyle.Fill;
            FluonPanel.AutoScroll = true;
            FluonPanel.BackColor = Color.Black;
            FluonPanel.Controls.Add(FluonPictureBox);

            ProgressTimer.Interval = Lanralor.Processing.FluonEngine.ReportProgressMilliseconds;
            ProgressTimer.Tick += ProgressTimer_Tick;

            // Docking runs from the last added control to the first, so the filling panel comes
            // first.
            Controls.Add(FluonPanel);
            Controls.Add(PalettePictureBox);
            Controls.Add(InfoPanel);
            Controls.Add(TopPanel);
            ClientSize = new Size(1280, 800);
            StartPosition = FormStartPosition.WindowsDefaultLocation;
            Text = "Lanralor";
            ResumeLayout(false);
        }
    }
}

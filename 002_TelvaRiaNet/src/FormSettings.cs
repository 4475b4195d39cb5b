/*
 * A WinForms dialog for editing a TelvaRiaSettings snapshot. The constructor copies the settings
 * into private fields, and PushToUI writes those fields into the controls. On Done, PullFromUI
 * reads the controls back into the fields, and DoSettingsChangedCallback builds a new
 * TelvaRiaSettings from them and passes it to the delegate given at construction. Most control
 * handlers only call SetModified, which shows the red "not applied" label; ClearModified hides it
 * again. Cancel closes without calling back, but choosing a recording file calls back right away.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelvaRia.Net
{
	public class FormSettings : Form
	{
		#region Private members

		/// <summary>
		/// Set true in the constructor just before the first PushToUI and never cleared; PushToUI,
		/// OnNewCaptureFormat and buttonDone_Click do nothing while it is false.
		/// </summary>
		private bool m_bUILoaded;

		private TelvaRiaSettings  m_InitialSettings;
		/// <summary>
		/// Invoked once per DoSettingsChangedCallback, from Done or from choosing a recording file.
		/// </summary>
		private DemoSettingsChangedCallback  m_OnSettingsChanged;

		//
		// Idea Interface type
		//
		private IDEA_INTERFACE_TYPE m_IdeaInterfaceType;


		//
		// Video Input Control
		//
		public bool m_bOverrideIdeaSettings;          
		/// <summary>
		/// Only FormatFolder is read from it, as the starting folder of the format-file dialog.
		/// </summary>
		private IdeaInterface m_Idea;
		//
		// Video Format File
		//
		public string m_sVideoFormatFile;

		//
		// Input Handling
		//
		public bool m_bAutoDetect;
		public bool m_bAutoSwitch;
		/// <summary>
		/// The constructor overwrites this default with Settings.CaptureFormat.
		/// </summary>
		public IDEA_TYPE m_CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_24;
		/// <summary>
		/// Index into comboBoxInput's four items (0..3); PushToUI assigns it straight to
		/// SelectedIndex, where -1 clears the selection and any other value outside 0..3 makes
		/// WinForms throw ArgumentOutOfRangeException.
		/// </summary>
		private int        m_SelectedInput;

		//
		// Capture Option
		//
		private CAPTURE_MODE        m_CaptureMode;

		//
		// Snapshot Option
		//
		private SNAPSHOT_MODE   m_SnapshotMode;

		//
		// Recording
		//
		private bool m_bRecordingEnabled;
		/// <summary>
		/// Overwritten from Settings in the constructor; PullFromUI reads it back from
		/// checkBoxAutoGenRecordingFilename.
		/// </summary>
		private bool m_bAutoGenerateFilename = true;
		private string m_sRecordingFilename;

		//
		// Snapshot Save
		//
		private bool m_bSaveSnapshot;
		/// <summary>
		/// Not loaded from or passed back in the settings, so PushToUI shows the checkbox with this
		/// initializer value, true.
		/// </summary>
		private bool m_bAutoGenerateSnapFilename = true;

		private string m_sSnapshotFilename;

		#endregion

		#region Controls

		private IContainer components = null;
		private ComboBox comboBoxIdeaInterface;
		private Label ChangesNotAppliedLabel;
		private Button RevertButton;
		private GroupBox groupBoxRecordingOptions;
		private CheckBox checkBoxAutoGenRecordingFilename;
		private Button button1;
		private GroupBox groupBoxSettings;
		private Label label1;
		private CheckBox checkBoxOverrideIdeaSettings;
		private GroupBox groupBoxVideoInput;
		private Label labelIInput;
		private ComboBox comboBoxInput;
		private CheckBox checkBoxAutoSwitch;
		private ComboBox comboBoxCaptureFormat;
		private Label label4;
		private Label label6;
		private CheckBox checkBoxAutoDetect;
		private TextBox textBoxFormatFile;
		private Button buttonFormatFileSelect;
		private Label label7;
		private Button buttonDone;
		private GroupBox groupBoxSnapshotOptions;
		private CheckBox checkBoxAutoGenSnapFilename;
		private Button button2;
		private Label label2;
		private TextBox RecordingLocationTextBox;
		private TextBox SnapshotLocationTextBox;
		private CheckBox checkBoxSaveSnapshot;

		#endregion

		#region Construction/Destruction

		/// <summary>
		/// InitializeComponent must run first so the controls exist before PushToUI writes to them;
		/// the fields must be filled before the push.
		/// </summary>
		public FormSettings(IdeaInterface SelectedIdeaInterface, TelvaRiaSettings Settings, DemoSettingsChangedCallback OnSettingsChanged)
		{
			InitializeComponent();

			m_Idea = SelectedIdeaInterface;

			m_InitialSettings = Settings;
			m_OnSettingsChanged = OnSettingsChanged;

			//
			// Idea Interface Type

			//
			m_IdeaInterfaceType = Settings.IdeaInterfaceType;

			//
			// Override Idea Settings
			//
			m_bOverrideIdeaSettings = Settings.bOverrideIdeaSettings;

			//
			// Input Handling
			//
			m_bAutoDetect = Settings.bAutoDetect;
			m_bAutoSwitch = Settings.bAutoSwitch;

			//
			// Video Input
			//
			m_sVideoFormatFile  = Settings.sVideoFormatFile;
			m_SelectedInput      = Settings.SelectedInput;

			//
			// Capture/Snapshot Options
			//
			m_CaptureMode       = Settings.CaptureMode;
			m_SnapshotMode      = Settings.SnapshotMode;
			m_CaptureFormat     = Settings.CaptureFormat;

			//
			//  Recording
			//
			m_bRecordingEnabled    = Settings.bRecordingEnabled;
			m_bAutoGenerateFilename = Settings.bAutoGenerateFilename;
			m_sRecordingFilename    = Settings.sRecordingFilename;

			//
			//  Snapshot Saving
			//
			m_bSaveSnapshot         = Settings.bSaveSnapshot;
			m_sSnapshotFilename     = Settings.sSnapshotFilename;


			//
			//  Set up the UI
			//
			m_bUILoaded = true;   

			// Runs only because m_bUILoaded was set on the line above; the combo assignments
			// inside it raise SelectedIndexChanged handlers.
			PushToUI();

			// The checkbox still shows, and PullFromUI still reads, the value from Settings, but
			// the user cannot toggle it.
			checkBoxOverrideIdeaSettings.Enabled = false;
			// Setting the combos in PushToUI raises their SelectedIndexChanged handlers, which
			// show the "not applied" label; clearing it here lets a freshly opened dialog start
			// unflagged.
			ClearModified();

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Public Functions

		//
		//  Call to Synchronize the contents of this window with the current settings.
		//
		public void PushToUI()
		{
			// Hidden first so that only changes made during this push can flag the dialog as
			// modified.
			ClearModified();

			if(m_bUILoaded)
			{
				//
				// Select API
				//
				if (m_IdeaInterfaceType != 0)
				{
					// Enum value n maps to combo index n-1, the inverse of
					// GetIdeaInterfaceTypeFromIndex; e.g. value 2 selects index 1.
					comboBoxIdeaInterface.SelectedIndex = (int)m_IdeaInterfaceType - 1;
				}
				else
				{
					// A zero type is treated as unset: index 1 is chosen and flagged as modified.
					// Because the index changes from -1,
					// comboBoxIdeaInterface_SelectedIndexChanged stores 1+1 = 2 back into
					// m_IdeaInterfaceType.
					comboBoxIdeaInterface.SelectedIndex = 1; 
					SetModified();
				}
				// Setting Checked from code raises no Click event, so
				// checkBoxOverrideIdeaSettings_Click, which itself calls PushToUI, is not
				// re-entered.
				checkBoxOverrideIdeaSettings.Checked = m_bOverrideIdeaSettings;

				if (m_bOverrideIdeaSettings == true)
				{
					groupBoxVideoInput.Visible = true;
				}
				else
				{
					groupBoxVideoInput.Visible = false;
				}

				// The input, snapshot and recording controls are filled whether the Video Input
				// group shows or not, since PullFromUI reads them all back on Done.

				//
				//	Input Handling
				//
				checkBoxAutoDetect.Checked = m_bAutoDetect;
				checkBoxAutoSwitch.Checked = m_bAutoSwitch;
				// See m_SelectedInput for the allowed range.
				comboBoxInput.SelectedIndex = m_SelectedInput;

				checkBoxSaveSnapshot.Checked = m_bSaveSnapshot;
				checkBoxAutoGenSnapFilename.Checked = m_bAutoGenerateSnapFilename;
				SnapshotLocationTextBox.Text = m_sSnapshotFilename;

				//
				// Video Input
				//
				textBoxFormatFile.Text      = m_sVideoFormatFile;
				// This assignment can raise OnNewCaptureFormat, which may replace a mono choice
				// with RGB 24 if the main form rejects mono.
				comboBoxCaptureFormat.SelectedIndex = GetSelIndexFromCaptureFormat(m_CaptureFormat);

				//
				// Recording
				//
				checkBoxAutoGenRecordingFilename.Checked = m_bAutoGenerateFilename;
				RecordingLocationTextBox.Text            = m_sRecordingFilename;

				//
				// Snapshot Saving
				//
				SnapshotLocationTextBox.Text             = m_sSnapshotFilename;

				UpdateLabels();
			}
		}

		/// <summary>
		/// Fields without a control (m_CaptureMode, m_SnapshotMode, m_bRecordingEnabled) keep the
		/// values copied in the constructor.
		/// </summary>
		private void PullFromUI()
		{
			// With no selection (-1), this gives interface type 0, which PushToUI treats as unset.
			m_IdeaInterfaceType = GetIdeaInterfaceTypeFromIndex(comboBoxIdeaInterface.SelectedIndex);

			m_bOverrideIdeaSettings = checkBoxOverrideIdeaSettings.Checked;

			m_bAutoDetect = checkBoxAutoDetect.Checked;
			m_bAutoSwitch = checkBoxAutoSwitch.Checked;
			m_SelectedInput = comboBoxInput.SelectedIndex;

			m_sVideoFormatFile  = textBoxFormatFile.Text;
			// An index of -1 falls to the default case and gives RGB 24.
			m_CaptureFormat     = GetCaptureFormatFromSelIndex(comboBoxCaptureFormat.SelectedIndex);

			m_bAutoGenerateFilename = checkBoxAutoGenRecordingFilename.Checked;
			m_sRecordingFilename    = RecordingLocationTextBox.Text;

			m_bSaveSnapshot         = checkBoxSaveSnapshot.Checked;
			m_sSnapshotFilename     = SnapshotLocationTextBox.Text;
		}

		private void DoSettingsChangedCallback()
		{
			// Only the fields assigned below are sent; bSnapshotTriggerOnce, which this dialog
			// does not hold, keeps whatever a new TelvaRiaSettings holds.
			TelvaRiaSettings  Settings = new TelvaRiaSettings();

			//
			// Idea Interface Type
			//
			Settings.IdeaInterfaceType = m_IdeaInterfaceType;

			//
			// Override Idea Settings
			//
			Settings.bOverrideIdeaSettings = m_bOverrideIdeaSettings;

			//
			// Input Handling
			//
			Settings.bAutoDetect = m_bAutoDetect;
			Settings.bAutoSwitch = m_bAutoSwitch;

			//
			// Video Input
			//
			Settings.sVideoFormatFile  = m_sVideoFormatFile;
			Settings.SelectedInput      = m_SelectedInput;

			//
			// Capture/Snapshot Options
			//
			Settings.CaptureMode       = m_CaptureMode;
			Settings.SnapshotMode      = m_SnapshotMode;
			Settings.CaptureFormat     = m_CaptureFormat;


			//
			//  Recording
			//
			Settings.bRecordingEnabled    = m_bRecordingEnabled;
			Settings.bAutoGenerateFilename = m_bAutoGenerateFilename;
			Settings.sRecordingFilename   = m_sRecordingFilename;

			//
			//  Snapshot Saving
			//
			Settings.bSaveSnapshot         = m_bSaveSnapshot;
			Settings.sSnapshotFilename     = m_sSnapshotFilename;

			// Called synchronously; a null delegate would throw NullReferenceException here.
			m_OnSettingsChanged(Settings);
		}

		#endregion

		#region Private Functions

		private void UpdateLabels()
		{
		}
	
		private void OnNewCaptureFormat(object sender, EventArgs e)
		{
			//
			//  Don't send events while connecting to an IDeA.
			//
			if (false == m_bUILoaded)
			{
				return;
			}

			// Index 0 maps to MONO_8; the cast throws InvalidCastException if Program.myMainForm
			// is not a Form1.
			if (GetCaptureFormatFromSelIndex(comboBoxCaptureFormat.SelectedIndex) == 0 && !((Form1)Program.myMainForm).CanDoMono())
			{
				// This assignment raises SelectedIndexChanged again, so the handler re-enters with
				// the RGB 24 index before SetModified runs.
				comboBoxCaptureFormat.SelectedIndex = GetSelIndexFromCaptureFormat(IDEA_TYPE.IDEA_TYPE_RGB_24);
			}
			
			SetModified();
		}

		private void SetModified()
		{
			ChangesNotAppliedLabel.Visible  = true;
		}

		private void ClearModified()
		{
			ChangesNotAppliedLabel.Visible  = false;
		}

		private void buttonFormatFileSelect_Click(object sender, EventArgs e)
		{
			OpenFileDialog FileDlg = new OpenFileDialog();

			//
			//  set default search location
			//
			FileDlg.InitialDirectory = m_Idea.FormatFolder;

			// Restores the process's current directory after the dialog closes, so browsing does
			// not change where relative paths resolve.
			FileDlg.RestoreDirectory = true;       
			FileDlg.Title = "Select CHP File";
			FileDlg.DefaultExt = "chp";
			FileDlg.Filter = "chp files (*.chp)|*.chp|All files (*.*)|*.*"; 
			FileDlg.FilterIndex = 1;

			if (FileDlg.ShowDialog() == DialogResult.OK)
			{
				// Both the field and the text box are set, so the PullFromUI in Done reads back
				// the same path.
				m_sVideoFormatFile = FileDlg.FileName;
				textBoxFormatFile.Text   = m_sVideoFormatFile;
				SetModified();
			}
			FileDlg.Dispose();
		}

		/// <summary>
		/// MONO_8 to 0, RGB_24 to 1, RGB_32 to 2; any other format falls to index 1, the same as
		/// RGB 24.
		/// </summary>
		private int GetSelIndexFromCaptureFormat(IDEA_TYPE nFormat)
		{
			int nSelIndex = 0;

			switch (nFormat)
			{
				case IDEA_TYPE.IDEA_TYPE_MONO_8 :
					nSelIndex = 0;
					break;

				case IDEA_TYPE.IDEA_TYPE_RGB_24 :
				default :
					nSelIndex = 1;
					break;

				case IDEA_TYPE.IDEA_TYPE_RGB_32 :
					nSelIndex = 2;
					break;

			}
			return (nSelIndex);
		}

		private IDEA_TYPE GetCaptureFormatFromSelIndex(int CapFormatIndex)
		{
			// Every case below overwrites this starting value.
			IDEA_TYPE Format = IDEA_TYPE.IDEA_TYPE_MONO_8;

			switch (CapFormatIndex)
			{
				case 0:
					Format = IDEA_TYPE.IDEA_TYPE_MONO_8;
					break;

				case 1:
				default:
					Format = IDEA_TYPE.IDEA_TYPE_RGB_24;
					break;

				case 2:
					Format = IDEA_TYPE.IDEA_TYPE_RGB_32;
					break;
			}
			return (Format);
		}

		private void comboBoxCaptureFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetModified();
		}


		private IDEA_INTERFACE_TYPE GetIdeaInterfaceTypeFromIndex(int IdeaInterfaceTypeIndex)
		{
			// Index 0 gives type 1, index 2 gives type 3, and -1 gives 0.
			return (IDEA_INTERFACE_TYPE)(IdeaInterfaceTypeIndex+1);
		}

		//
		//  No Trigger Capture Radio
		//
		private void radioCaptureNoTrigger_Click(object sender, EventArgs e)
		{
			SetModified();
		}

		//
		//  Capture Trigger on Falling Edge
		//
		private void radioCaptureTriggerOnFallingEdge_Click(object sender, EventArgs e)
		{
			SetModified();
		}

		//
		//  Capture Trigger on Rising Edge
		//
		private void radioCaptureTriggerOnRisingEdge_Click(object sender, EventArgs e)
		{
			SetModified();
		}

		//
		//  Capture Trigger Start Stop Edge
		//
		private void radioCaptureTriggerStartStop_Click(object sender, EventArgs e)
		{
			SetModified();
		}

		//
		// Capture While Trigger Low
		//
		private void radioCaptureWhileTriggerLow_Click(object sender, EventArgs e)
		{
			SetModified();
		}

		//
		// Capture While Trigger High
		//
		private void radioCaptureWhileTriggerHigh_Click(object sender, EventArgs e)
		{
			SetModified();
		}

		//
		//  No Trigger Snapshot
		//
		private void radioSnapshotTriggerOff_Click(object sender, EventArgs e)
		{
			SetModified();
		}

		//
		//  Snapshot Trigger on Falling Edge
		//
		private void radioSnapshotTriggerOnFallingEdge_Click(object sender, EventArgs e)
		{
			SetModified();
		}

		//
		//  Snapshot Trigger on Rising Edge
		//
		private void radioSnapshotTriggerOnRisingEdge_Click(object sender, EventArgs e)
		{
			SetModified();
		}

		private void checkBoxSaveSnapshot_Click(object Sender, EventArgs e)
		{
			SetModified();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// PullFromUI must run before the callback, or the callback would send the values from
		/// before the edits; the label is cleared before closing.
		/// </summary>
		private void buttonDone_Click(object sender, EventArgs e)
		{
			if (m_bUILoaded)
			{
				PullFromUI();
				DoSettingsChangedCallback();
				ClearModified();
				Close();
			}
		}



		//
		//  On Click File Name
		//
		private void OnClickRecordingFileLocation(object sender, EventArgs e)
		{
			SaveFileDialog FileDlg = new SaveFileDialog();

			//
			//  set default search location
			//
			FileDlg.InitialDirectory = m_sRecordingFilename;

			FileDlg.RestoreDirectory = true;       
			FileDlg.Title = "Select AVI File";
			FileDlg.DefaultExt = "avi";
			FileDlg.Filter = "avi files (*.avi)|*.avi|All files (*.*)|*.*"; 
			FileDlg.FilterIndex = 1;

			if (FileDlg.ShowDialog() == DialogResult.OK)
			{
				// Controls are pulled first, so the chosen file name replaces whatever
				// RecordingLocationTextBox held and other pending edits go out with it in the
				// immediate callback.
				PullFromUI();
				m_sRecordingFilename = FileDlg.FileName;
				DoSettingsChangedCallback();
			}
		}

		private void OnClickSnapshotFileLocation(object sender, EventArgs e)
		{
			SetModified();
		}

		private void AutoGenRecFileCheckBox_Click(object sender, EventArgs e)
		{
			// Updates the field at once without flagging the dialog as modified.
			m_bAutoGenerateFilename = checkBoxAutoGenRecordingFilename.Checked;
		}

		private void OnClickWinformsRenderer(object sender, EventArgs e)
		{
			SetModified();
		}

		private void OnClickDirect2DRenderer(object sender, EventArgs e)
		{
			SetModified();
		}
		#endregion

		private void comboBoxIdeaInterface_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Writes the field at once, so it already matches the combo when PushToUI assigns the
			// combo from the constructor.
			m_IdeaInterfaceType = GetIdeaInterfaceTypeFromIndex(comboBoxIdeaInterface.SelectedIndex);
			SetModified();
		}

		private void checkBoxOverrideIdeaSettings_Click(object sender, EventArgs e)
		{
			m_bOverrideIdeaSettings = checkBoxOverrideIdeaSettings.Checked;
			SetModified();
			// PushToUI shows or hides groupBoxVideoInput to match the new state and rewrites every
			// control from the fields; it starts with ClearModified, so the label set above stays
			// visible only if a combo index changes during the push.
			PushToUI();
		}

		private void checkBoxAutoSwitch_Click(object sender, System.EventArgs e)
		{
			SetModified();
		}

		private void checkBoxAutoDetect_Click(object sender, System.EventArgs e)
		{
			SetModified();
		}

		private void comboBoxInput_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetModified();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout; it also wires events: comboBoxCaptureFormat raises OnNewCaptureFormat,
		/// and the Cancel button (RevertButton) runs buttonCancel_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.ChangesNotAppliedLabel = new Label();
			this.RevertButton = new Button();
			this.groupBoxRecordingOptions = new GroupBox();
			this.label7 = new Label();
			this.checkBoxAutoGenRecordingFilename = new CheckBox();
			this.button1 = new Button();
			this.RecordingLocationTextBox = new TextBox();
			this.groupBoxSettings = new GroupBox();
			this.groupBoxSnapshotOptions = new GroupBox();
			this.checkBoxSaveSnapshot = new CheckBox();
			this.SnapshotLocationTextBox = new TextBox();
			this.button2 = new Button();
			this.label2 = new Label();
			this.checkBoxAutoGenSnapFilename = new CheckBox();
			this.groupBoxVideoInput = new GroupBox();
			this.labelIInput = new Label();
			this.comboBoxInput = new ComboBox();
			this.checkBoxAutoSwitch = new CheckBox();
			this.comboBoxCaptureFormat = new ComboBox();
			this.label4 = new Label();
			this.label6 = new Label();
			this.checkBoxAutoDetect = new CheckBox();
			this.textBoxFormatFile = new TextBox();
			this.buttonFormatFileSelect = new Button();
			this.checkBoxOverrideIdeaSettings = new CheckBox();
			this.label1 = new Label();
			this.comboBoxIdeaInterface = new ComboBox();
			this.buttonDone = new Button();
			this.groupBoxRecordingOptions.SuspendLayout();
			this.groupBoxSettings.SuspendLayout();
			this.groupBoxSnapshotOptions.SuspendLayout();
			this.groupBoxVideoInput.SuspendLayout();
			this.SuspendLayout();
			//
			// ChangesNotAppliedLabel
			//
			this.ChangesNotAppliedLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.ChangesNotAppliedLabel.AutoSize = true;
			this.ChangesNotAppliedLabel.ForeColor = Color.Red;
			this.ChangesNotAppliedLabel.Location = new Point(91, 522);
			this.ChangesNotAppliedLabel.Name = "ChangesNotAppliedLabel";
			this.ChangesNotAppliedLabel.Size = new Size(156, 13);
			this.ChangesNotAppliedLabel.TabIndex = 30;
			this.ChangesNotAppliedLabel.Text = "Changes Made But Not Applied";
			this.ChangesNotAppliedLabel.TextAlign = ContentAlignment.MiddleRight;
			this.ChangesNotAppliedLabel.Visible = false;
			//
			// RevertButton
			//
			this.RevertButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.RevertButton.Location = new Point(195, 486);
			this.RevertButton.Name = "RevertButton";
			this.RevertButton.Size = new Size(114, 28);
			this.RevertButton.TabIndex = 29;
			this.RevertButton.Text = "Cancel";
			this.RevertButton.UseVisualStyleBackColor = true;
			this.RevertButton.Click += new EventHandler(this.buttonCancel_Click);
			//
			// groupBoxRecordingOptions
			//
			this.groupBoxRecordingOptions.Controls.Add(this.label7);
			this.groupBoxRecordingOptions.Controls.Add(this.checkBoxAutoGenRecordingFilename);
			this.groupBoxRecordingOptions.Controls.Add(this.button1);
			this.groupBoxRecordingOptions.Controls.Add(this.RecordingLocationTextBox);
			this.groupBoxRecordingOptions.Location = new Point(14, 356);
			this.groupBoxRecordingOptions.Name = "groupBoxRecordingOptions";
			this.groupBoxRecordingOptions.Size = new Size(334, 92);
			this.groupBoxRecordingOptions.TabIndex = 31;
			this.groupBoxRecordingOptions.TabStop = false;
			this.groupBoxRecordingOptions.Text = "Capture Options";
			//
			// label7
			//
			this.label7.AutoSize = true;
			this.label7.Enabled = false;
			this.label7.Location = new Point(219, 35);
			this.label7.Name = "label7";
			this.label7.Size = new Size(56, 13);
			this.label7.TabIndex = 46;
			this.label7.Text = "Select File";
			//
			// checkBoxAutoGenRecordingFilename
			//
			this.checkBoxAutoGenRecordingFilename.AutoSize = true;
			this.checkBoxAutoGenRecordingFilename.Enabled = false;
			this.checkBoxAutoGenRecordingFilename.Location = new Point(15, 31);
			this.checkBoxAutoGenRecordingFilename.Name = "checkBoxAutoGenRecordingFilename";
			this.checkBoxAutoGenRecordingFilename.Size = new Size(140, 17);
			this.checkBoxAutoGenRecordingFilename.TabIndex = 4;
			this.checkBoxAutoGenRecordingFilename.Text = "Auto-Generate Filename";
			this.checkBoxAutoGenRecordingFilename.UseVisualStyleBackColor = true;
			//
			// button1
			//
			this.button1.Enabled = false;
			this.button1.Location = new Point(283, 27);
			this.button1.Name = "button1";
			this.button1.Size = new Size(28, 21);
			this.button1.TabIndex = 3;
			this.button1.Text = "...";
			this.button1.UseVisualStyleBackColor = true;
			//
			// RecordingLocationTextBox
			//
			this.RecordingLocationTextBox.Enabled = false;
			this.RecordingLocationTextBox.Location = new Point(6, 59);
			this.RecordingLocationTextBox.Name = "RecordingLocationTextBox";
			this.RecordingLocationTextBox.ReadOnly = true;
			this.RecordingLocationTextBox.Size = new Size(322, 20);
			this.RecordingLocationTextBox.TabIndex = 1;
			//
			// groupBoxSettings
			//
			this.groupBoxSettings.Controls.Add(this.groupBoxSnapshotOptions);
			this.groupBoxSettings.Controls.Add(this.groupBoxVideoInput);
			this.groupBoxSettings.Controls.Add(this.checkBoxOverrideIdeaSettings);
			this.groupBoxSettings.Controls.Add(this.label1);
			this.groupBoxSettings.Controls.Add(this.comboBoxIdeaInterface);
			this.groupBoxSettings.Controls.Add(this.groupBoxRecordingOptions);
			this.groupBoxSettings.Location = new Point(12, 12);
			this.groupBoxSettings.Name = "groupBoxSettings";
			this.groupBoxSettings.Size = new Size(362, 461);
			this.groupBoxSettings.TabIndex = 33;
			this.groupBoxSettings.TabStop = false;
			//
			// groupBoxSnapshotOptions
			//
			this.groupBoxSnapshotOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.groupBoxSnapshotOptions.Controls.Add(this.checkBoxSaveSnapshot);
			this.groupBoxSnapshotOptions.Controls.Add(this.SnapshotLocationTextBox);
			this.groupBoxSnapshotOptions.Controls.Add(this.button2);
			this.groupBoxSnapshotOptions.Controls.Add(this.label2);
			this.groupBoxSnapshotOptions.Controls.Add(this.checkBoxAutoGenSnapFilename);
			this.groupBoxSnapshotOptions.Location = new Point(14, 243);
			this.groupBoxSnapshotOptions.Name = "groupBoxSnapshotOptions";
			this.groupBoxSnapshotOptions.Size = new Size(334, 98);
			this.groupBoxSnapshotOptions.TabIndex = 42;
			this.groupBoxSnapshotOptions.TabStop = false;
			this.groupBoxSnapshotOptions.Text = "Snapshot Options";
			//
			// checkBoxSaveSnapshot
			//
			this.checkBoxSaveSnapshot.AutoSize = true;
			this.checkBoxSaveSnapshot.Location = new Point(24, 20);
			this.checkBoxSaveSnapshot.Name = "checkBoxSaveSnapshot";
			this.checkBoxSaveSnapshot.Size = new Size(99, 17);
			this.checkBoxSaveSnapshot.TabIndex = 5;
			this.checkBoxSaveSnapshot.Text = "Save Snapshot";
			this.checkBoxSaveSnapshot.UseVisualStyleBackColor = true;
			this.checkBoxSaveSnapshot.Click += new EventHandler(this.checkBoxSaveSnapshot_Click);
			//
			// SnapshotLocationTextBox
			//
			this.SnapshotLocationTextBox.Location = new Point(6, 69);
			this.SnapshotLocationTextBox.Name = "SnapshotLocationTextBox";
			this.SnapshotLocationTextBox.Size = new Size(322, 20);
			this.SnapshotLocationTextBox.TabIndex = 4;
			//
			// button2
			//
			this.button2.Location = new Point(256, 45);
			this.button2.Name = "button2";
			this.button2.Size = new Size(28, 21);
			this.button2.TabIndex = 3;
			this.button2.Text = "...";
			this.button2.UseVisualStyleBackColor = true;
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(190, 51);
			this.label2.Name = "label2";
			this.label2.Size = new Size(56, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Select File";
			//
			// checkBoxAutoGenSnapFilename
			//
			this.checkBoxAutoGenSnapFilename.AutoSize = true;
			this.checkBoxAutoGenSnapFilename.Location = new Point(22, 49);
			this.checkBoxAutoGenSnapFilename.Name = "checkBoxAutoGenSnapFilename";
			this.checkBoxAutoGenSnapFilename.Size = new Size(140, 17);
			this.checkBoxAutoGenSnapFilename.TabIndex = 1;
			this.checkBoxAutoGenSnapFilename.Text = "Auto-Generate Filename";
			this.checkBoxAutoGenSnapFilename.UseVisualStyleBackColor = true;
			//
			// groupBoxVideoInput
			//
			this.groupBoxVideoInput.Controls.Add(this.labelIInput);
			this.groupBoxVideoInput.Controls.Add(this.comboBoxInput);
			this.groupBoxVideoInput.Controls.Add(this.checkBoxAutoSwitch);
			this.groupBoxVideoInput.Controls.Add(this.comboBoxCaptureFormat);
			this.groupBoxVideoInput.Controls.Add(this.label4);
			this.groupBoxVideoInput.Controls.Add(this.label6);
			this.groupBoxVideoInput.Controls.Add(this.checkBoxAutoDetect);
			this.groupBoxVideoInput.Controls.Add(this.textBoxFormatFile);
			this.groupBoxVideoInput.Controls.Add(this.buttonFormatFileSelect);
			this.groupBoxVideoInput.Location = new Point(14, 90);
			this.groupBoxVideoInput.Name = "groupBoxVideoInput";
			this.groupBoxVideoInput.Size = new Size(334, 138);
			this.groupBoxVideoInput.TabIndex = 41;
			this.groupBoxVideoInput.TabStop = false;
			this.groupBoxVideoInput.Text = "Video Input";
			//
			// labelIInput
			//
			this.labelIInput.AutoSize = true;
			this.labelIInput.Location = new Point(114, 23);
			this.labelIInput.Name = "labelIInput";
			this.labelIInput.Size = new Size(65, 13);
			this.labelIInput.TabIndex = 43;
			this.labelIInput.Text = "Priority Input";
			//
			// comboBoxInput
			//
			this.comboBoxInput.FormattingEnabled = true;
			this.comboBoxInput.Items.AddRange(new object[] {
				"DVI-A",
				"DVI-D",
				"HDMI",
				"SDI"});
			this.comboBoxInput.Location = new Point(180, 20);
			this.comboBoxInput.Name = "comboBoxInput";
			this.comboBoxInput.Size = new Size(100, 21);
			this.comboBoxInput.TabIndex = 42;
			this.comboBoxInput.SelectedIndexChanged += new EventHandler(this.comboBoxInput_SelectedIndexChanged);
			//
			// checkBoxAutoSwitch
			//
			this.checkBoxAutoSwitch.AutoSize = true;
			this.checkBoxAutoSwitch.Location = new Point(25, 22);
			this.checkBoxAutoSwitch.Name = "checkBoxAutoSwitch";
			this.checkBoxAutoSwitch.Size = new Size(80, 17);
			this.checkBoxAutoSwitch.TabIndex = 41;
			this.checkBoxAutoSwitch.Text = "AutoSwitch";
			this.checkBoxAutoSwitch.UseVisualStyleBackColor = true;
			this.checkBoxAutoSwitch.Click += new EventHandler(this.checkBoxAutoSwitch_Click);
			//
			// comboBoxCaptureFormat
			//
			this.comboBoxCaptureFormat.FormattingEnabled = true;
			this.comboBoxCaptureFormat.Items.AddRange(new object[] {
				"Monochrome 8-bit",
				"RGB 24-bit",
				"RGB 32-bit"});
			this.comboBoxCaptureFormat.Location = new Point(98, 103);
			this.comboBoxCaptureFormat.Name = "comboBoxCaptureFormat";
			this.comboBoxCaptureFormat.Size = new Size(98, 21);
			this.comboBoxCaptureFormat.TabIndex = 39;
			this.comboBoxCaptureFormat.SelectedIndexChanged += new EventHandler(this.OnNewCaptureFormat);
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new Point(9, 107);
			this.label4.Name = "label4";
			this.label4.Size = new Size(82, 13);
			this.label4.TabIndex = 40;
			this.label4.Text = "Capture Format:";
			//
			// label6
			//
			this.label6.AutoSize = true;
			this.label6.Location = new Point(135, 49);
			this.label6.Name = "label6";
			this.label6.Size = new Size(56, 13);
			this.label6.TabIndex = 38;
			this.label6.Text = "Select File";
			//
			// checkBoxAutoDetect
			//
			this.checkBoxAutoDetect.AutoSize = true;
			this.checkBoxAutoDetect.Location = new Point(25, 49);
			this.checkBoxAutoDetect.Name = "checkBoxAutoDetect";
			this.checkBoxAutoDetect.Size = new Size(80, 17);
			this.checkBoxAutoDetect.TabIndex = 34;
			this.checkBoxAutoDetect.Text = "AutoDetect";
			this.checkBoxAutoDetect.UseVisualStyleBackColor = true;
			this.checkBoxAutoDetect.Click += new EventHandler(this.checkBoxAutoDetect_Click);
			//
			// textBoxFormatFile
			//
			this.textBoxFormatFile.Location = new Point(5, 73);
			this.textBoxFormatFile.Name = "textBoxFormatFile";
			this.textBoxFormatFile.ReadOnly = true;
			this.textBoxFormatFile.Size = new Size(316, 20);
			this.textBoxFormatFile.TabIndex = 32;
			this.textBoxFormatFile.TextAlign = HorizontalAlignment.Right;
			//
			// buttonFormatFileSelect
			//
			this.buttonFormatFileSelect.Location = new Point(197, 46);
			this.buttonFormatFileSelect.Name = "buttonFormatFileSelect";
			this.buttonFormatFileSelect.Size = new Size(28, 21);
			this.buttonFormatFileSelect.TabIndex = 33;
			this.buttonFormatFileSelect.Text = "...";
			this.buttonFormatFileSelect.UseVisualStyleBackColor = true;
			this.buttonFormatFileSelect.Click += new EventHandler(this.buttonFormatFileSelect_Click);
			//
			// checkBoxOverrideIdeaSettings
			//
			this.checkBoxOverrideIdeaSettings.AutoSize = true;
			this.checkBoxOverrideIdeaSettings.Location = new Point(40, 59);
			this.checkBoxOverrideIdeaSettings.Name = "checkBoxOverrideIdeaSettings";
			this.checkBoxOverrideIdeaSettings.Size = new Size(135, 17);
			this.checkBoxOverrideIdeaSettings.TabIndex = 40;
			this.checkBoxOverrideIdeaSettings.Text = "Override IDEA Settings";
			this.checkBoxOverrideIdeaSettings.UseVisualStyleBackColor = true;
			this.checkBoxOverrideIdeaSettings.Click += new EventHandler(this.checkBoxOverrideIdeaSettings_Click);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(48, 23);
			this.label1.Name = "label1";
			this.label1.Size = new Size(104, 13);
			this.label1.TabIndex = 39;
			this.label1.Text = "IDEA Interface Type";
			//
			// comboBoxIdeaInterface
			//
			this.comboBoxIdeaInterface.FormattingEnabled = true;
			this.comboBoxIdeaInterface.Items.AddRange(new object[] {
				"API",
				"ActiveX",
				"DirectShow"});
			this.comboBoxIdeaInterface.Location = new Point(158, 19);
			this.comboBoxIdeaInterface.Name = "comboBoxIdeaInterface";
			this.comboBoxIdeaInterface.Size = new Size(110, 21);
			this.comboBoxIdeaInterface.TabIndex = 38;
			this.comboBoxIdeaInterface.SelectedIndexChanged += new EventHandler(this.comboBoxIdeaInterface_SelectedIndexChanged);
			//
			// buttonDone
			//
			this.buttonDone.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonDone.Location = new Point(63, 486);
			this.buttonDone.Name = "buttonDone";
			this.buttonDone.Size = new Size(114, 28);
			this.buttonDone.TabIndex = 42;
			this.buttonDone.Text = "Done";
			this.buttonDone.UseVisualStyleBackColor = true;
			this.buttonDone.Click += new EventHandler(this.buttonDone_Click);
			//
			// FormSettings
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(376, 550);
			this.Controls.Add(this.buttonDone);
			this.Controls.Add(this.groupBoxSettings);
			this.Controls.Add(this.ChangesNotAppliedLabel);
			this.Controls.Add(this.RevertButton);
			this.Name = "FormSettings";
			this.Text = "Settings";
			this.groupBoxRecordingOptions.ResumeLayout(false);
			this.groupBoxRecordingOptions.PerformLayout();
			this.groupBoxSettings.ResumeLayout(false);
			this.groupBoxSettings.PerformLayout();
			this.groupBoxSnapshotOptions.ResumeLayout(false);
			this.groupBoxSnapshotOptions.PerformLayout();
			this.groupBoxVideoInput.ResumeLayout(false);
			this.groupBoxVideoInput.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}

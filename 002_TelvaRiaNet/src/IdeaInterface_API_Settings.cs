/*
 * Runs a settings dialog that edits a working copy of IdeaApiSettings covering video input,
 * capture and snapshot triggering, and capture format, then hands the edited copy back through a
 * callback. The constructor copies every setting into private fields and PushToUI draws them onto
 * the controls. The trigger radio buttons have AutoCheck off, so each click handler changes one
 * field and then redraws its whole group from the fields. Any edit shows the red "not applied"
 * label. Done runs PullFromUI to read the controls back into the fields, builds a fresh
 * IdeaApiSettings, passes it to the callback and closes. Cancel closes without calling back.
 */
using System;
using System.Windows.Forms;

namespace TelvaRia.Net
{
    public partial class IdeaInterface_API_Settings : Form
    {
        // Private Variables
        private bool m_bUILoaded = false;
        private IdeaApiSettings m_InitialSettings;
        /// <summary>
        /// Invoked directly once per Done with the newly built settings, so the constructor must
        /// receive a non-null delegate.
        /// </summary>
        private SettingsChangedCallback m_OnSettingsChanged;
        /// <summary>
        /// These defaults only last until the constructor overwrites both fields from the incoming
        /// settings.
        /// </summary>
        private CAPTURE_MODE m_CaptureMode = CAPTURE_MODE.IMMEDIATE;
        private SNAPSHOT_MODE m_SnapshotMode = SNAPSHOT_MODE.IMMEDIATE;

        /// <summary>
        /// After a file pick this holds the dialog's full path. PullFromUI later overwrites it with
        /// whatever the text box contains.
        /// </summary>
        public string m_sVideoFormatFile;              // Video format file name "Video.chp"
        public string m_sVideoFormatFolder;            // Folder holding the video format files
        public bool m_bAutoDetect;                     // Auto-detect video input format?
        public bool m_bAutoSwitch;                     // Auto-switch video input?
        /// <summary>
        /// No control loads from or writes to this field. The value copied in by the constructor is
        /// handed back unchanged in the callback.
        /// </summary>
        private int m_SelectedInput;                   // 0 for DVI-A / VGA
                                                        // 1 for DVI-D
                                                        // 2 for HDMI
                                                        // 3 for SDI
        private int m_CaptureTriggerSelect;             // 0 for no capture trigger, 1 for trigger line 1, 2 for trigger line 2
        /// <summary>
        /// Values outside 0 to 2 hit the default case in SetSnapshotTriggerRadioButtons and are
        /// drawn as Off, so a Done then stores 0.
        /// </summary>
        private int m_SnapshotTriggerSelect;            // 0 for no snapshot trigger, 1 for snapshot trigger 1, 2 for snapshot trigger 2
        private bool m_bSnapshotTriggerOnce;            // Is Snapshot Trigger in once mode?
        public IDEA_TYPE m_CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_24;               // Video Capture Mode (IDEA_TYPE_MONO_8, IDEA_TYPE_RGB_24, IDEA_TYPE_RGB_32)
        /// <summary>
        /// These recording fields, like the once flag above, have no control bound to them. They
        /// pass from the constructor to the callback unchanged.
        /// </summary>
        private bool m_bRecordingEnabled;              // Record Images?
        private bool m_bAutoGenerateFilename = true;   // Auto Increment Filename Index?
        private string m_sRecordingFilename;        

        /// <summary>
        /// The order matters here: the controls are built first, the fields are filled next, and
        /// only then are the controls drawn from those fields.
        /// </summary>
        public IdeaInterface_API_Settings(string sVideoFormatFolder, IdeaApiSettings Settings, SettingsChangedCallback OnSettingsChanged)
        {
            InitializeComponent();

            // Copy initial settings
            m_sVideoFormatFolder = sVideoFormatFolder;
            m_InitialSettings    = Settings;
            m_OnSettingsChanged  = OnSettingsChanged;
            m_bAutoDetect        = Settings.bAutoDetect;
            m_bAutoSwitch        = Settings.bAutoSwitch;
            m_sVideoFormatFile   = Settings.sVideoFormatFile;
            m_SelectedInput      = Settings.SelectedInput;
            m_CaptureMode          = Settings.CaptureMode;
            m_CaptureTriggerSelect = Settings.CaptureTriggerSelect;
            m_SnapshotMode         = Settings.SnapshotMode;
            m_SnapshotTriggerSelect = Settings.SnapshotTriggerSelect;
            m_bSnapshotTriggerOnce  = Settings.bSnapshotTriggerOnce;             
            m_CaptureFormat      = Settings.CaptureFormat;
            m_bRecordingEnabled  = Settings.bRecordingEnabled;
            m_bAutoGenerateFilename = Settings.bAutoGenerateFilename;
            m_sRecordingFilename    = Settings.sRecordingFilename;
            
            // Must be set before PushToUI, which skips every control update while this flag is
            // false.
            m_bUILoaded = true;

            //Update UI
            PushToUI();

            // Disabled after PushToUI, so they still show the stored values. Because the user
            // can't change them, PullFromUI reads the same values back.
            checkBoxAutoDetect.Enabled = false;
            checkBoxAutoSwitch.Enabled = false;
            comboBoxInput.Enabled      = false;
            labelInput.Enabled         = false;

        }

        /// <summary>
        /// Redraws every bound control from the fields and hides the changed label. Radio edits
        /// already live in the fields, but unsaved text box and combo edits are overwritten.
        /// </summary>
        public void PushToUI()
        {
            // This runs outside the guard, so the label is hidden even when the controls are not
            // yet drawn.
            ClearModified();

            if (m_bUILoaded)
            {
                // Push to the UI
                SetSnapshotTriggerRadioButtons();
                SetCaptureTriggerRadioButtons();

                checkBoxAutoDetect.Checked                  = m_bAutoDetect;
                checkBoxAutoSwitch.Checked                  = m_bAutoSwitch;
                textBoxFormatFile.Text                      = m_sVideoFormatFile;
                // Combo index comes from the item order in the designer: 0 Monochrome 8-bit, 1 RGB
                // 24-bit, 2 RGB 32-bit.
                comboBoxCaptureFormat.SelectedIndex         = GetSelIndexFromCaptureFormat(m_CaptureFormat);

                UpdateLabels();
            }
        }

        /// <summary>
        /// Only buttonDone_Click calls this, just before the callback. It turns the checked radio
        /// buttons and control values back into the fields.
        /// </summary>
        private void PullFromUI()
        {
            // Pull from UI
            m_bAutoDetect = checkBoxAutoDetect.Checked;
            m_bAutoSwitch = checkBoxAutoSwitch.Checked;
            m_sVideoFormatFile      = textBoxFormatFile.Text;
            
            // Off keeps a mode button checked (disabled), so the mode buttons count only with a
            // trigger line selected.
            if (radioCaptureNoTrigger.Checked) {
                m_CaptureMode = CAPTURE_MODE.IMMEDIATE;
            }
            else if (radioCaptureTriggerOnRisingEdge.Checked) {
                m_CaptureMode = CAPTURE_MODE.TRIGGER_ON_RISING_EDGE;
            }
            else if (radioCaptureTriggerOnFallingEdge.Checked) {
                m_CaptureMode = CAPTURE_MODE.TRIGGER_ON_FALLING_EDGE;
            }
            else if (radioCaptureWhileTriggerHigh.Checked) {
                m_CaptureMode = CAPTURE_MODE.TRIGGER_RUN_WHILE_HIGH;
            }
            else if (radioCaptureWhileTriggerLow.Checked) {
                m_CaptureMode = CAPTURE_MODE.TRIGGER_RUN_WHILE_LOW;
            }

            // These are separate ifs rather than an else chain. The Set methods keep exactly one
            // line button checked, so only one of them matches.
            if (radioCaptureNoTrigger.Checked) {
                m_CaptureTriggerSelect = 0;
            }
            if (radioCaptureTrigger1.Checked) {
                m_CaptureTriggerSelect = 1;
            }
            if (radioCaptureTrigger2.Checked) {
                m_CaptureTriggerSelect = 2;
            }


            // Snapshot has no run-while modes. With Off checked, the mode is IMMEDIATE regardless
            // of which edge button shows as checked.
            if (radioSnapshotTriggerOff.Checked) {
                m_SnapshotMode = SNAPSHOT_MODE.IMMEDIATE;
            }
            else if (radioSnapshotTriggerOnFallingEdge.Checked) {
                m_SnapshotMode = SNAPSHOT_MODE.TRIGGER_ON_FALLING_EDGE;
            }
            else if (radioSnapshotTriggerOnRisingEdge.Checked) {
                m_SnapshotMode = SNAPSHOT_MODE.TRIGGER_ON_RISING_EDGE;
            }

            if (radioSnapshotTriggerOff.Checked) {
                m_SnapshotTriggerSelect = 0;
            }
            if (radioSnapshotTrigger1.Checked) {
                m_SnapshotTriggerSelect = 1;
            }
            if (radioSnapshotTrigger2.Checked) {
                m_SnapshotTriggerSelect = 2;
            }

            // A SelectedIndex of -1, meaning no item is selected, falls to the default branch and
            // yields RGB 24.
            m_CaptureFormat = GetCaptureFormatFromSelIndex(comboBoxCaptureFormat.SelectedIndex);
        }

        /// <summary>
        /// Draws the snapshot group from m_SnapshotTriggerSelect and m_SnapshotMode. It is called
        /// by PushToUI and by every snapshot click handler.
        /// </summary>
        private void SetSnapshotTriggerRadioButtons()
        {
            switch (m_SnapshotTriggerSelect)
            {
                // AutoCheck is off and the line and edge buttons share one GroupBox, so WinForms
                // clears no siblings. Each case therefore sets every line button and the edge
                // buttons' Enabled state explicitly.
                case 0:  // 0 for no snapshot trigger, 1 for trigger line 1, 2 for trigger line 2    
                default:
                    radioSnapshotTriggerOff.Checked = true;
                    radioSnapshotTrigger1.Checked = false;
                    radioSnapshotTrigger2.Checked = false;
                    radioSnapshotTriggerOnRisingEdge.Enabled = false;
                    radioSnapshotTriggerOnFallingEdge.Enabled = false;

                    break;
                case 1:  // 0 for no snapshot trigger, 1 for trigger line 1, 2 for trigger line 2    
                    radioSnapshotTriggerOff.Checked = false;
                    radioSnapshotTrigger1.Checked = true;
                    radioSnapshotTrigger2.Checked = false;
                    radioSnapshotTriggerOnRisingEdge.Enabled = true;
                    radioSnapshotTriggerOnFallingEdge.Enabled = true;

                    break;
                case 2:  // 0 for no snapshot trigger, 1 for trigger line 1, 2 for trigger line 2    
                    radioSnapshotTriggerOff.Checked = false;
                    radioSnapshotTrigger1.Checked = false;
                    radioSnapshotTrigger2.Checked = true;
                    radioSnapshotTriggerOnRisingEdge.Enabled = true;
                    radioSnapshotTriggerOnFallingEdge.Enabled = true;
                    break;              
            }


            // IMMEDIATE is drawn as Falling Edge checked. For example, after switching from Off to
            // Trig 1 with no edge click, Done stores TRIGGER_ON_FALLING_EDGE.
            switch (m_SnapshotMode)
            {
                case SNAPSHOT_MODE.IMMEDIATE:
                case SNAPSHOT_MODE.TRIGGER_ON_FALLING_EDGE:
                default:
                        radioSnapshotTriggerOnRisingEdge.Checked = false;
                        radioSnapshotTriggerOnFallingEdge.Checked = true;
                    break;
                case SNAPSHOT_MODE.TRIGGER_ON_RISING_EDGE:
                    radioSnapshotTriggerOnRisingEdge.Checked = true;
                    radioSnapshotTriggerOnFallingEdge.Checked = false;
                    break;
            }
            
        }

        /// <summary>
        /// Draws the capture group from m_CaptureTriggerSelect and m_CaptureMode. Line buttons and
        /// mode buttons are set independently, so one of each stays checked.
        /// </summary>
        private void SetCaptureTriggerRadioButtons()
        {
            switch (m_CaptureTriggerSelect)
            {
                // Off only disables the four mode buttons and leaves one of them checked.
                // PullFromUI relies on the No Trigger check to ignore that button.
                case 0:  // 0 for no capture trigger, 1 for trigger line 1, 2 for trigger line 2    
                default:
                    radioCaptureNoTrigger.Checked = true;
                    radioCaptureTrigger1.Checked = false;
                    radioCaptureTrigger2.Checked = false;
                    radioCaptureTriggerOnRisingEdge.Enabled = false;
                    radioCaptureTriggerOnFallingEdge.Enabled = false;
                    radioCaptureWhileTriggerHigh.Enabled = false;
                    radioCaptureWhileTriggerLow.Enabled = false;
                    break;
                case 1:  // 0 for no capture trigger, 1 for trigger line 1, 2 for trigger line 2    
                    radioCaptureNoTrigger.Checked = false;
                    radioCaptureTrigger1.Checked = true;
                    radioCaptureTrigger2.Checked = false;
                    radioCaptureTriggerOnRisingEdge.Enabled = true;
                    radioCaptureTriggerOnFallingEdge.Enabled = true;
                    radioCaptureWhileTriggerHigh.Enabled = true;
                    radioCaptureWhileTriggerLow.Enabled = true;
                    break;
                case 2:  // 0 for no capture trigger, 1 for trigger line 1, 2 for trigger line 2    
                    radioCaptureNoTrigger.Checked = false;
                    radioCaptureTrigger1.Checked = false;
                    radioCaptureTrigger2.Checked = true;
                    radioCaptureTriggerOnRisingEdge.Enabled = true;
                    radioCaptureTriggerOnFallingEdge.Enabled = true;
                    radioCaptureWhileTriggerHigh.Enabled = true;
                    radioCaptureWhileTriggerLow.Enabled = true;
                    break;
            }


            switch (m_CaptureMode)
            {
                case CAPTURE_MODE.IMMEDIATE:
                case CAPTURE_MODE.TRIGGER_ON_FALLING_EDGE:
                default:
                    radioCaptureTriggerOnRisingEdge.Checked = false;
                    radioCaptureTriggerOnFallingEdge.Checked = true;
                    radioCaptureWhileTriggerHigh.Checked = false;
                    radioCaptureWhileTriggerLow.Checked = false;
                    break;
                case CAPTURE_MODE.TRIGGER_ON_RISING_EDGE:
                    radioCaptureTriggerOnRisingEdge.Checked = true;
                    radioCaptureTriggerOnFallingEdge.Checked = false;
                    radioCaptureWhileTriggerHigh.Checked = false;
                    radioCaptureWhileTriggerLow.Checked = false;
                    break;
                case CAPTURE_MODE.TRIGGER_RUN_WHILE_LOW:
                    radioCaptureTriggerOnRisingEdge.Checked = false;
                    radioCaptureTriggerOnFallingEdge.Checked = false;
                    radioCaptureWhileTriggerHigh.Checked = false;
                    radioCaptureWhileTriggerLow.Checked = true;
                    break;
                case CAPTURE_MODE.TRIGGER_RUN_WHILE_HIGH:
                    radioCaptureTriggerOnRisingEdge.Checked = false;
                    radioCaptureTriggerOnFallingEdge.Checked = false;
                    radioCaptureWhileTriggerHigh.Checked = true;
                    radioCaptureWhileTriggerLow.Checked = false;
                    break;
                }
        }

        /// <summary>
        /// Builds a new IdeaApiSettings from the fields on each call rather than editing the object
        /// passed to the constructor.
        /// </summary>
        private void DoSettingsChangedCallback()
        {
            IdeaApiSettings Settings = new IdeaApiSettings();
            // Copy back to settings
            Settings.bAutoDetect        = m_bAutoDetect;
            Settings.bAutoSwitch        = m_bAutoSwitch;
            Settings.sVideoFormatFile   = m_sVideoFormatFile;
            Settings.SelectedInput      = m_SelectedInput;
            Settings.CaptureMode          = m_CaptureMode;
            Settings.CaptureTriggerSelect = m_CaptureTriggerSelect;
            Settings.SnapshotMode         = m_SnapshotMode;
            Settings.SnapshotTriggerSelect = m_SnapshotTriggerSelect;
            Settings.bSnapshotTriggerOnce = m_bSnapshotTriggerOnce;            
            Settings.CaptureFormat      = m_CaptureFormat;
            Settings.bRecordingEnabled  = m_bRecordingEnabled;
            Settings.sRecordingFilename = m_sRecordingFilename;
            Settings.bAutoGenerateFilename = m_bAutoGenerateFilename;

            // The callback runs synchronously, before buttonDone_Click clears the label and closes
            // the form.
            m_OnSettingsChanged(Settings);            
        }

        private void UpdateLabels()
        {
           
        }
               
        /// <summary>
        /// Works only after the constructor has finished. Selecting index 0 (Monochrome 8-bit) is
        /// pushed back to index 1 (RGB 24-bit), so mono can't be chosen here.
        /// </summary>
        private void OnNewCaptureFormat(object sender, EventArgs e)
        {
            if (m_bUILoaded)
            {
                // Can't allow monochrome right now -- USB Camera needs to convert from YUV422 to RGB and will not return Mono output
                if (GetCaptureFormatFromSelIndex(comboBoxCaptureFormat.SelectedIndex) == IDEA_TYPE.IDEA_TYPE_MONO_8)
                {
                    comboBoxCaptureFormat.SelectedIndex = GetSelIndexFromCaptureFormat(IDEA_TYPE.IDEA_TYPE_RGB_24);
                }

                SetModified();

            }
        }
       
        /// <summary>
        /// The label only signals unsaved edits. Neither this method nor ClearModified changes any
        /// setting.
        /// </summary>
        private void SetModified()
        {            
            ChangesNotAppliedLabel.Visible = true;
        }

        private void ClearModified()
        {            
            ChangesNotAppliedLabel.Visible = false;
        }
                
        /// <summary>
        /// Lets the user pick a format file starting in m_sVideoFormatFolder. If the dialog is
        /// cancelled, both the field and the text box are left as they were.
        /// </summary>
        private void buttonFormatFileSelect_Click(object sender, EventArgs e)
        {
            OpenFileDialog f   = new OpenFileDialog();

            f.InitialDirectory = m_sVideoFormatFolder;
            // With RestoreDirectory on, the dialog puts the process's current directory back after
            // it closes.
            f.RestoreDirectory = true;
            f.Title            = "Select CHP File";
            f.DefaultExt       = "chp";
            f.Filter           = "chp files (*.chp)|*.chp|All files (*.*)|*.*";
            // FilterIndex is 1-based, so the dialog opens with the chp filter rather than All
            // files.
            f.FilterIndex      = 1;
                        
            if (f.ShowDialog() == DialogResult.OK)
            {
                m_sVideoFormatFile = f.FileName;
                textBoxFormatFile.Text = m_sVideoFormatFile;                
                SetModified();
            }
            // OpenFileDialog is a component, so it is disposed once the result has been read.
            f.Dispose();
        }

        /// <summary>
        /// Maps a format to its combo position. Unknown formats show as RGB 24-bit (index 1).
        /// </summary>
        private int GetSelIndexFromCaptureFormat(IDEA_TYPE nFormat)
        {
            int nSelIndex = 0;

            switch (nFormat)
            {
                case IDEA_TYPE.IDEA_TYPE_MONO_8:
                    nSelIndex = 0;
                    break;
                case IDEA_TYPE.IDEA_TYPE_RGB_24:
                default:
                    nSelIndex = 1;
                    break;
                case IDEA_TYPE.IDEA_TYPE_RGB_32:
                    nSelIndex = 2;
                    break;
            }

            return nSelIndex;
        }

        /// <summary>
        /// This is the inverse of GetSelIndexFromCaptureFormat. Any index other than 0 or 2 maps to
        /// RGB 24, so the round trip is stable for the three known formats.
        /// </summary>
        private IDEA_TYPE GetCaptureFormatFromSelIndex(int CapFormatIndex)
        {
            IDEA_TYPE nCaptureFormat = IDEA_TYPE.IDEA_TYPE_MONO_8;

            switch (CapFormatIndex)
            {
                case 0:
                    nCaptureFormat = IDEA_TYPE.IDEA_TYPE_MONO_8;
                    break;
                case 1:
                default:
                    nCaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_24;
                    break;
                case 2:
                    nCaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_32;
                    break;
            }

            return nCaptureFormat;
        }
       
        /// <summary>
        /// Only flags the change. The selected format is read into m_CaptureFormat later by
        /// PullFromUI.
        /// </summary>
        private void comboBoxCaptureFormat_SelectedIndexChanged(object sender, EventArgs e)
        {            
            SetModified();
        }
        
        /// <summary>
        /// Each line handler stores the line number, then redraws the group, which enables or
        /// disables the mode buttons, and flags the change.
        /// </summary>
        private void radioCaptureNoTrigger_Click(object sender, EventArgs e)
        {
            m_CaptureTriggerSelect = 0;
            SetCaptureTriggerRadioButtons();
            SetModified();
        }

        private void radioCaptureTrigger1_Click(object sender, EventArgs e)
        {
            m_CaptureTriggerSelect = 1;
            SetCaptureTriggerRadioButtons();
            SetModified();
        }

        private void radioCaptureTrigger2_Click(object sender, EventArgs e)
        {
            m_CaptureTriggerSelect = 2;
            SetCaptureTriggerRadioButtons();
            SetModified();
        }
                
        /// <summary>
        /// Each mode handler changes only m_CaptureMode and keeps the selected line. The buttons it
        /// serves are disabled while Off is selected.
        /// </summary>
        private void radioCaptureTriggerOnRisingEdge_Click(object sender, EventArgs e)
        {
            m_CaptureMode = CAPTURE_MODE.TRIGGER_ON_RISING_EDGE;
            SetCaptureTriggerRadioButtons();
            SetModified();
        }

        private void radioCaptureTriggerOnFallingEdge_Click(object sender, EventArgs e)
        {
            m_CaptureMode = CAPTURE_MODE.TRIGGER_ON_FALLING_EDGE;
            SetCaptureTriggerRadioButtons();
            SetModified();
        }
        
        private void radioCaptureWhileTriggerLow_Click(object sender, EventArgs e)
        {
            m_CaptureMode = CAPTURE_MODE.TRIGGER_RUN_WHILE_LOW;
            SetCaptureTriggerRadioButtons();
            SetModified();
        }

        private void radioCaptureWhileTriggerHigh_Click(object sender, EventArgs e)
        {
            m_CaptureMode = CAPTURE_MODE.TRIGGER_RUN_WHILE_HIGH;
            SetCaptureTriggerRadioButtons();
            SetModified();
        }
               
        /// <summary>
        /// The snapshot handlers mirror the capture ones: set one field, redraw the snapshot group
        /// from the fields, and flag the change.
        /// </summary>
        private void radioSnapshotTriggerOff_Click(object sender, EventArgs e)
        {
            m_SnapshotTriggerSelect = 0;
            SetSnapshotTriggerRadioButtons();
            SetModified();
        }       
         
        private void radioSnapshotTrigger1_Click(object sender, EventArgs e)
        {
            m_SnapshotTriggerSelect = 1;
            SetSnapshotTriggerRadioButtons();
            SetModified();
        }

        private void radioSnapshotTrigger2_Click(object sender, EventArgs e)
        {            
            m_SnapshotTriggerSelect = 2;
            SetSnapshotTriggerRadioButtons();
            SetModified();
        }
                
        /// <summary>
        /// IMMEDIATE and TRIGGER_ON_FALLING_EDGE draw identically, so this click can change the
        /// stored mode without any visible change.
        /// </summary>
        private void radioSnapshotTriggerOnFallingEdge_Click(object sender, EventArgs e)
        {            
            m_SnapshotMode = SNAPSHOT_MODE.TRIGGER_ON_FALLING_EDGE;
            SetSnapshotTriggerRadioButtons();
            SetModified();
        }

        private void radioSnapshotTriggerOnRisingEdge_Click(object sender, EventArgs e)
        {
            m_SnapshotMode = SNAPSHOT_MODE.TRIGGER_ON_RISING_EDGE;
            SetSnapshotTriggerRadioButtons();
            SetModified();
        }

        private void radioButtonTriggerOnce_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Closes without PullFromUI or the callback, so any edits left in the fields are not
        /// delivered.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// PullFromUI has to run first, because DoSettingsChangedCallback builds its object only
        /// from the fields.
        /// </summary>
        private void buttonDone_Click(object sender, EventArgs e)
        {
            if (m_bUILoaded)
            {
                PullFromUI();        
                DoSettingsChangedCallback();
                ClearModified();
                this.Close();

            }
        }

        /// <summary>
        /// Only flags the change. No renderer field exists here to store the choice.
        /// </summary>
        private void OnClickWinformsRenderer(object sender, EventArgs e)
        {
            SetModified();
        }

        private void OnClickDirect2DRenderer(object sender, EventArgs e)
        {
            SetModified();
        }               

        /// <summary>
        /// Only flags the change. PullFromUI reads the checkbox state when Done is pressed.
        /// </summary>
        private void checkBoxAutoSwitch_Click(object sender, EventArgs e)
        {
            SetModified();
        }

        private void checkBoxAutoDetect_Click(object sender, EventArgs e)
        {
            SetModified();
        }

        /// <summary>
        /// Only flags the change. No code here reads comboBoxInput into m_SelectedInput.
        /// </summary>
        private void comboBoxInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetModified();
        }
    }
}

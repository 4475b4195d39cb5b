using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;

///<summary>
/// This example illustrates the TelvaRia.Net VS project, which is a good place to
///  start for C# development.
///</summary>

namespace TelvaRia.Net
{
  /// <summary>
  /// The main window. It owns the capture interface object, the live view, up to four snapshot
  /// thumbnails and the status bar. It also routes interface callbacks from the background thread
  /// onto the GUI thread.
  /// </summary>
  public class Form1 : Form
  {
    private StatusBar m_MainStatusBar;
    public StatusBarPanel m_SBPanelLeft;
    public StatusBarPanel m_SBPanelCenter;
    public StatusBarPanel m_SBPanelInfo;

    public PictureBox[] m_SnapshotPictureBox = new PictureBox[m_MaxNumSnapshot];
    public PictureBox m_SnapshotPicBox;
    /// <summary>
    /// -1 means no snapshot is shown. Otherwise it is the slot of the newest snapshot, from 0 to 3.
    /// </summary>
    public int m_CurrentSnapshoIindex = -1;
    public int m_TotalNumSnapshot = 1;
    public bool m_bDisplayMultipleStills;

    private const int m_MaxNumSnapshot = 4;

    private PROGRAM_STATE m_ProgramState = PROGRAM_STATE.NOT_BUSY;
    public bool m_bDisplaying;
    public bool m_bCapturing;
    public bool m_bSnapping;

    /// <summary>
    /// Guards the stored live bitmaps, their pinned handles and the status panes between the
    /// display path and the callbacks.
    /// </summary>
    public object DisplayLocker = new object();

    private Stopwatch m_CaptureStopwatch = new Stopwatch();
    private uint m_FrameCounter;
    private uint m_LastFrameCounter;
    private uint m_FramesDropped;
    public object FrameRateHandlerLocker = new object();

    public CAPTURE_MODE m_CaptureMode = CAPTURE_MODE.IMMEDIATE;
    public SNAPSHOT_MODE m_SnapshotMode = SNAPSHOT_MODE.IMMEDIATE;

    public IDEA_TYPE m_CaptureFormat = IDEA_TYPE.IDEA_TYPE_RGB_24;
    private bool m_bRecordingEnabled = false;
    private string m_sRecordingFilename;

    public string m_sSnapshotFilename = "TelvaRia.Net.jpg";
    /// <summary>
    /// Snapshots go to the Pictures folder under the user profile, and the trailing separator is
    /// needed because file names are appended directly.
    /// </summary>
    public string m_snapFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Pictures") + Path.DirectorySeparatorChar;
    private bool m_bAutoGenerateFilename = true;
    public bool m_bSaveSnapshot;

    public Bitmap[] m_SnapshotBmp = new Bitmap[m_MaxNumSnapshot];

    public IDEA_INTERFACE_TYPE m_IdeaInterfaceType = IDEA_INTERFACE_TYPE.API;
    private bool m_bAutoDetect = false;
    private bool m_bAutoSwitch = false;
    private bool m_bOverrideIdeaSettings = false;

    /// <summary>
    /// These are the two alternating live buffers. Each bitmap points into the pinned array held by
    /// the handle of the same number.
    /// </summary>
    public Bitmap m_StoredBitmap1 = null;
    public GCHandle m_StoredHandle1;
    public Bitmap m_StoredBitmap2 = null;
    public GCHandle m_StoredHandle2;
    public Bitmap m_AVIRecordingBitmap = null;
    public Bitmap m_DisplayBitmap = null;

    private string m_sVideoFormatFile = "";

    private IdeaInterface m_Idea = null;
    public bool m_bCHPDirty = false;
    public bool m_bIdeaIsOpen = false;

    private IdeaInterfaceCallback IdeaInterfaceMessageCallback;
    private UpdateStatusBarInfoPanelCallback UpdateSBCallback;

    private IContainer components;
    private ToolStrip toolStrip;
    private ToolStripButton toolStripPlayButton;
    private PictureBox LivePictureBox;
    private TabPage tabPage1;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripButton toolStripSnapshotButton;
    private ToolStripSeparator toolStripSeparator3;
    private TabPage tabPage2;
    private TabPage tabPage3;
    private TabPage tabPage4;
    private TabPage tabPage5;
    private ToolStripButton toolStripRecordButton;
    private ToolStripButton toolStripButtonDemoSettings;
    private ToolStripButton toolStripButtonIdeaSettings;
    private ImageList imageList1;
    private ToolStripButton toolStripButtonTrigger;

    /// <summary>
    /// Example for using the ContextMenuStrip control.
    /// </summary>
    private ContextMenuStrip SaveSnapshotContextMenuStrip = new ContextMenuStrip();
    public static bool AddMenuItemOnce = true;

    public Form1()
    {
      try
        {
        InitializeComponent();

        //Must enable before doing logging.
        Logger.FileLoggerOn = false;

        Logger.StatusDisplayOn = true;
        Logger.UpdateStatusBarInfoPanel = new UpdateStatusBarInfoPanelCallback(UpdateStatusPanel);

        Logger.TheInstance.OutputString("LOGGING STARTING", null, true);

        // NONE means no interface is connected yet. It replaces the field's initial API value
        // until SetIdeaInterface runs.
        m_IdeaInterfaceType = IDEA_INTERFACE_TYPE.NONE;

        IdeaInterfaceMessageCallback = new IdeaInterfaceCallback(OnIdeaInterfaceMessage);
        UpdateSBCallback = new UpdateStatusBarInfoPanelCallback(UpdateStatusPanel);
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }

    /// <summary>
    /// Event handling for Form.OnLoad.
    /// </summary>
    private void OnLoaded(object sender, EventArgs e)
    {
      SetIdeaInterfaceCallback myCallback = new SetIdeaInterfaceCallback(SetIdeaInterface);
      // Posted instead of called, so the interface is opened after the Load handler returns and
      // the form exists.
      this.BeginInvoke(myCallback, new object[] { IDEA_INTERFACE_TYPE.API });
    }
    /// <summary>
    /// Event handling for Form.OnClosing.
    /// </summary>
    /// <remarks>
    /// Close and shutdown IDEA Video Interface object here on the GUI thread if needed.
    /// </remarks>
    private void OnClosing(object sender, FormClosingEventArgs ee)
    {
      try
        {
        // Capture and display are stopped before the interface is closed. The logger is closed
        // last so the earlier steps can still log.
        if (m_bCapturing)
        {
          StopCapture();
        }
        if (m_bDisplaying)
        {
          StopDisplay();
        }

        CloseIdea();

        Logger.TheInstance.Close();
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    /// <summary>
    /// Event handling for Form.OnResize.
    /// </summary>
    private void OnFormResized(object sender, EventArgs ee)
    {
      // The live view is fitted to the capture aspect ratio, or 1.0 when the ROI size is not known
      // yet. For example, with a 1138×649 client, no thumbnails and 640×480, the area is 1118×589.
      // 1118 / 1.333 = 838 is more than 589, so the width becomes 785. The view is then placed at
      // (176, 30).
      try
      {
        double TargetAspectRatio = 1.0f;
        if ((m_Idea.ROISnapWidth != 0) && (m_Idea.ROISnapHeight != 0))
        {
          TargetAspectRatio = (double)m_Idea.ROISnapWidth / (double)m_Idea.ROISnapHeight;
        }
        int nAvailableWidth = 0;
        int nAvailableHeight = 0;
        System.Drawing.Point LiveTopLeft = new System.Drawing.Point(0, 0);

        // An index of -1 means no snapshots yet, so the live view gets the full width and the
        // thumbnails are collapsed.
        if (m_CurrentSnapshoIindex == -1)
        {
          nAvailableWidth = ClientSize.Width - 20;
          nAvailableHeight = ClientSize.Height - 60;

          ResizeSnapshots(new System.Drawing.Point(0, 0), 0, 0);
        }
        else
        {
          // The right eighth of the client is kept for the thumbnails. At a width of 1138, Div1 =
          // 996, the live area is 986 wide, and the thumbnail column starts at x = 1006 with a
          // width of 122.
          int Div1 = ClientSize.Width - (ClientSize.Width / 8);
          nAvailableWidth = Div1 - (20 / 2); ;
          nAvailableHeight = ClientSize.Height - 60;

          ResizeSnapshots(new System.Drawing.Point(Div1 + (20 / 2), 30), ClientSize.Width - Div1 - 20, ClientSize.Height - 60);
        }

        int nTransalatedWidth = nAvailableWidth;
        int nTransalatedHeight = nAvailableHeight;

        // Despite its name, nWidth is the height that the full width would need at the target
        // ratio.
        int nWidth = (int)((double)nAvailableWidth / TargetAspectRatio);
        if (nWidth > nAvailableHeight)
        {
          nAvailableWidth = (int)((double)nAvailableHeight * TargetAspectRatio);
        }
        else
        {
          nAvailableHeight = nWidth;
        }

        LiveTopLeft.X = ((nTransalatedWidth - nAvailableWidth) / 2) + 10;
        // Offsets of 10 and 30 keep the view clear of the left edge and below the 25-pixel tool
        // strip.
        LiveTopLeft.Y = ((nTransalatedHeight - nAvailableHeight) / 2) + 30;

        LivePictureBox.Width = nAvailableWidth;
        LivePictureBox.Height = nAvailableHeight;
        LivePictureBox.Location = LiveTopLeft;

        m_Idea.UpdateVideoWindow();
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    /// <summary>
    /// Close down TelvaRia.Net.
    /// </summary>
    public void ExecuteClose()
    {
      try
      {
        CloseIdea();

        Program.myMainForm.Close();
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    /// <summary>
    /// C# standard Dispose implementation.
    /// </summary>
    public new void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Get string from registry; return the default if not found.
    /// </summary>
    public string GetRegistryString(string sValueName, string sDefault)
    {
      // Registry.GetValue returns the default only when the value is missing. When the key itself
      // is missing it returns null, so the default is given then too.
      return (string)(Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\TelvaRia.Net", sValueName, sDefault) ?? sDefault);
    }
    /// <summary>
    /// Get int from registry; return the default if not found.
    /// </summary>
    public int GetRegistryInt(string sValueName, int nDefault)
    {
      // When the key is missing GetValue returns null, so the default is given then too.
      return (int)(Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\TelvaRia.Net", sValueName, nDefault) ?? nDefault);
    }
    /// <summary>
    /// Write string to registry under IDEA node.
    /// </summary>
    public void SetRegistryString(string sValueName, string sValue)
    {
      Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\TelvaRia.Net", sValueName, sValue);

    }
    /// <summary>
    /// Write int to registry under IDEA node.
    /// </summary>
    public void SetRegistryInt(string sValueName, int nValue)
    {
      Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\TelvaRia.Net", sValueName, nValue);
    }

    /// <summary>
    /// Set the defaults for internal application settings; called right after the IDEA interface is opened.
    /// </summary>
    private void InitializeSettings()
    {
      m_bAutoGenerateFilename = true;

      m_bOverrideIdeaSettings = false;
    }
    /// <summary>
    /// Event handling for the settings dialog; switch the interface if it changed, otherwise resume display if previously displaying.
    /// </summary>
    public void OnSettingsChanged(TelvaRiaSettings Settings)
    {
      bool bWasDisplaying = m_bDisplaying;

      // The live bitmaps take their pixel format from this field.
      m_CaptureFormat = Settings.CaptureFormat;

      // The SETTINGS_CHANGED path carries no snapshot file name, and then keeps the saving as it is.
      if (Settings.sSnapshotFilename != null)
      {
        m_bSaveSnapshot = Settings.bSaveSnapshot;
        m_sSnapshotFilename = Settings.sSnapshotFilename;
      }

      // Display is always stopped first, and in the non-switch path it is resumed only if it was
      // running before.
      StopDisplay();

      UpdateStatusPanel(STATUS_BAR_PANEL_PANE.CENTER, "");
      UpdateUI(m_bDisplaying, m_bCapturing, true);

      // NONE in the new settings keeps the current interface. A switch is posted so it runs after
      // this handler rather than inside the settings callback.
      if ((Settings.IdeaInterfaceType != IDEA_INTERFACE_TYPE.NONE) && (m_IdeaInterfaceType != Settings.IdeaInterfaceType))
      {

        SetIdeaInterfaceCallback myFuncCallback = new SetIdeaInterfaceCallback(ChangeIdeaInterface);
        this.BeginInvoke(myFuncCallback, new object[] { Settings.IdeaInterfaceType });
      }
      else
      {
        if (bWasDisplaying)
        {
          StartDisplay();
          UpdateUI(m_bDisplaying, m_bCapturing, true);
        }
      }
    }
    /// <summary>
    /// Event handling for Settings button click.
    /// </summary>
    private void OnSettings_Click(System.Object sender, EventArgs e)
    {

      TelvaRiaSettings settings = new TelvaRiaSettings();
      {
        settings.bAutoDetect = m_bAutoDetect;
        settings.bAutoGenerateFilename = m_bAutoGenerateFilename;
        settings.bAutoSwitch = m_bAutoSwitch;
        settings.bOverrideIdeaSettings = m_bOverrideIdeaSettings;
        settings.bRecordingEnabled = m_bRecordingEnabled;
        settings.CaptureFormat = m_CaptureFormat;
        settings.CaptureMode = m_CaptureMode;
        settings.IdeaInterfaceType = m_IdeaInterfaceType;
        // The input selection is always reported as 0 from here.
        settings.SelectedInput = 0;
        settings.SnapshotMode = m_SnapshotMode;
        settings.sRecordingFilename = m_sRecordingFilename;
        settings.bSaveSnapshot = m_bSaveSnapshot;
        settings.sSnapshotFilename = m_sSnapshotFilename;
        settings.sVideoFormatFile = m_sVideoFormatFile;
      }
      DemoSettingsChangedCallback demoSettingsCallback = new DemoSettingsChangedCallback(OnSettingsChanged);
      FormSettings formSettings = new FormSettings(m_Idea, settings, demoSettingsCallback);
      formSettings.ShowDialog();
    }
    /// <summary>
    /// Event handling for IdeaSettings button click; execute IdeaVideoInterface's configuration dialog.
    /// </summary>
    private void OnIdeaSettings_Click(System.Object sender, EventArgs e)
    {
      m_Idea.ShowConfigDialog(this.Handle);
    }
    /// <summary>
    /// Event handling for DISPLAY command button.
    /// </summary>
    private void OnDisplay_Click(System.Object sender, EventArgs e)
    {
      if (m_bDisplaying)
      {
        StopDisplay();
      }
      else
      {
        StartDisplay();
      }
    }
    /// <summary>
    /// Event handling for START CAPTURE button.
    /// </summary>
    private void OnCapture_Click(System.Object sender, EventArgs e)
    {
      if (m_bCapturing)
      {
        StopCapture();
      }
      else
      {
        StartCapture();
      }
    }
    /// <summary>
    /// Event handling for SNAP button.
    /// </summary>
    private void OnSnapshot_Click(System.Object sender, EventArgs e)
    {
      // While snapping, the button cancels. The flag is cleared here, and SNAPSHOT_CANCELLED
      // clears it again.
      if (m_bSnapping)
      {
        //if we are currently streaming, cancel the stream
        m_Idea.Snapshot(SNAPSHOT_MODE.CANCEL, SNAP_DATA_TYPE.BITMAP);
        m_bSnapping = false;
        UpdateStatusPanel(STATUS_BAR_PANEL_PANE.CENTER, "");
      }
      else
      {
        DoSnap();
      }
    }
    /// <summary>
    /// Event handling for Trigger button click.
    /// </summary>
    private void OnTrigger_Click(System.Object sender, EventArgs e)
    {
      m_Idea.ForceTrigger();
    }
    #region ToolStrip rendering
    private void toolStripButtonDemoSettings_Paint(object sender, PaintEventArgs e)
    {
      DrawButtonUpDown(toolStripButtonDemoSettings.Pressed, e);
    }
    private void toolStripButtonIdeaSettings_Paint(object sender, PaintEventArgs e)
    {
      DrawButtonUpDown(toolStripButtonIdeaSettings.Pressed, e);
    }
    private void toolStripPlayButton_Paint(object sender, PaintEventArgs e)
    {
      DrawButtonUpDown(m_bDisplaying, e);
    }
    private void toolStripRecordButton_Paint(object sender, PaintEventArgs e)
    {
      DrawButtonUpDown(m_bCapturing, e);
    }
    private void toolStripSnapshotButton_Paint(object sender, PaintEventArgs e)
    {
      DrawButtonUpDown(m_bSnapping, e);
    }
    private void toolStripButtonTrigger_Paint(object sender, PaintEventArgs e)
    {
      DrawButtonUpDown(toolStripButtonTrigger.Pressed, e);
    }
    private void DrawButtonUpDown(bool buttonDown, PaintEventArgs e)
    {
      // The inset border marks the toggle as on. It follows the display, capture and snapshot
      // flags rather than the mouse.
      if (buttonDown == false)
        ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset, SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset, SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset, SystemColors.ControlLightLight, 2, ButtonBorderStyle.Outset);
      else
        ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset, SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset, SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset, SystemColors.ControlLightLight, 2, ButtonBorderStyle.Inset);
    }
    #endregion
    #region User Interface manipulation
    /// <summary>
    /// Routines for UI synchronization.
    /// </summary>
    private void UpdateUI(bool bLive, bool bRecord, bool bUpdateImmediately)
    {
      try
      {
        // Invoke is synchronous, so a background caller waits until the buttons are updated.
        if (toolStrip.InvokeRequired)
        {
          UpdateUICallback myCallback = new UpdateUICallback(UpdateUI);
          this.Invoke(myCallback, new object[] { bLive, bRecord, bUpdateImmediately });
        }
        else
        {
          if (bRecord)
          {
            // Recording enables Play only on the API interfaces. DirectShow keeps Snapshot enabled
            // during recording.
            if ((m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.API) || (m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.API_DLL))
            {
              toolStripPlayButton.Enabled = true;
            }
            else if (m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.ACTIVEX)
            {
              toolStripPlayButton.Enabled = false;
            }
            else if (m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.DIRECT_SHOW)
            {
              toolStripPlayButton.Enabled = false;
              toolStripSnapshotButton.Enabled = true;
            }
          }
          else if (bLive)
          {
            toolStripPlayButton.Enabled = true;

            if (m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.API)
            {
              toolStripSnapshotButton.Enabled = true;
            }
            else if (m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.ACTIVEX)
            {
              toolStripSnapshotButton.Enabled = true;
            }
            else if (m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.DIRECT_SHOW)
            {
              toolStripSnapshotButton.Enabled = true;
            }

          }
          else
          {
            toolStripRecordButton.Enabled = true;
            toolStripPlayButton.Enabled = true;
            toolStripSnapshotButton.Enabled = true;
          }

          // BUSY wins over every state above and disables Play, Record and Snapshot.
          if (m_ProgramState == PROGRAM_STATE.BUSY)
          {
            toolStripPlayButton.Enabled = false;
            toolStripRecordButton.Enabled = false;
            toolStripSnapshotButton.Enabled = false;
          }

          if (bUpdateImmediately)
          {
            toolStrip.Refresh();
          }
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    public void SetUIBusy()
    {
      m_ProgramState = PROGRAM_STATE.BUSY;
    }
    public void ClearUIBusy()
    {
      m_ProgramState = PROGRAM_STATE.NOT_BUSY;
    }
    /// <summary>
    /// Destroy dynamic controls, free frame buffers.
    /// </summary>
    private void CloseUIElements()
    {
      try
      {
        //memory management immediate snapshot PictureBox(es) and image(s)
        for (int i = 0; i < m_MaxNumSnapshot; i++)
        {
          if (m_SnapshotPictureBox[i] != null)
          {
            // The boxes are removed from the form before their references are dropped, and the
            // index returns to -1 so the next resize hides the thumbnail column.
            Program.myMainForm.Controls.Remove(m_SnapshotPictureBox[i]);
            m_SnapshotPictureBox[i] = null;
          }
          if (m_SnapshotBmp[i] != null)
          {
            m_SnapshotBmp[i] = null;
          }
        }
        m_CurrentSnapshoIindex = -1;

        //memory management for stored bitmaps for alternating display buffers and pinned source data
        m_StoredBitmap1 = null;
        // Pinned handles must be freed explicitly, because the arrays stay fixed in memory until
        // they are.
        if (m_StoredHandle1.IsAllocated)
        {
          m_StoredHandle1.Free();
        }
        m_StoredBitmap2 = null;
        if (m_StoredHandle2.IsAllocated)
        {
          m_StoredHandle2.Free();
        }

        LivePictureBox.Image = null;
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    /// <summary>
    /// Configure the status bar; this should really be localized for translation capability.
    /// </summary>
    private void InitializeStatusBar()
    {
      try
      {
        if (m_MainStatusBar == null)
        {
          m_MainStatusBar = new StatusBar();
          m_SBPanelLeft = new StatusBarPanel();
          m_SBPanelCenter = new StatusBarPanel();
          m_SBPanelInfo = new StatusBarPanel();

          m_MainStatusBar.Panels.Add(m_SBPanelLeft);
          m_MainStatusBar.Panels.Add(m_SBPanelCenter);
          m_MainStatusBar.Panels.Add(m_SBPanelInfo);

          Program.myMainForm.Controls.Add(m_MainStatusBar);
        }
        m_SBPanelLeft.BorderStyle = StatusBarPanelBorderStyle.Sunken;
        m_SBPanelLeft.Text = "";
        m_SBPanelLeft.ToolTipText = "Recording Status";
        m_SBPanelLeft.AutoSize = StatusBarPanelAutoSize.Spring;

        m_SBPanelCenter.BorderStyle = StatusBarPanelBorderStyle.Raised;
        m_SBPanelCenter.Alignment = HorizontalAlignment.Center;
        m_SBPanelCenter.Text = "";
        m_SBPanelCenter.ToolTipText = "status";
        m_SBPanelCenter.AutoSize = StatusBarPanelAutoSize.Spring;

        m_SBPanelInfo.BorderStyle = StatusBarPanelBorderStyle.Raised;
        m_SBPanelInfo.Alignment = HorizontalAlignment.Center;
        m_SBPanelInfo.Text = "";
        m_SBPanelInfo.ToolTipText = "current info";
        m_SBPanelInfo.AutoSize = StatusBarPanelAutoSize.Spring;

        m_MainStatusBar.ShowPanels = true;
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    /// <summary>
    /// Show text in the given status bar pane.
    /// </summary>
    public void UpdateStatusPanel(STATUS_BAR_PANEL_PANE pane, string strText)
    {
      try
      {
        // Returns silently until InitializeStatusBar has run. The logger callback set in the
        // constructor can fire before then.
        if (m_MainStatusBar == null)
        {
          return;
        }

        if (m_MainStatusBar.InvokeRequired)
        {
          UpdateStatusBarInfoPanelCallback myCallback = new UpdateStatusBarInfoPanelCallback(UpdateStatusPanel);
          // BeginInvoke lets background callers go on without waiting for the GUI thread.
          this.BeginInvoke(myCallback, new object[] { pane, strText });
        }
        else
        {
          lock (DisplayLocker)
          {
            if (pane == STATUS_BAR_PANEL_PANE.RIGHT)
            {
              m_SBPanelInfo.Text = strText;
            }
            else if (pane == STATUS_BAR_PANEL_PANE.CENTER)
            {
              m_SBPanelCenter.Text = strText;
            }
            else if (pane == STATUS_BAR_PANEL_PANE.LEFT)
            {
              m_SBPanelLeft.Text = strText;
            }
          }
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    /// <summary>
    /// Mutually exclude Display thread and callbacks from accessing these status bar objects after they've been destroyed (ref: OnClosing)
    /// </summary>
    public void CleanUpStatusBarResources()
    {
      lock (DisplayLocker)
      {
        if (m_CaptureStopwatch != null)
        {
          if (m_CaptureStopwatch.IsRunning)
          {
            m_CaptureStopwatch.Stop();
          }
        }
      }
    }
    #endregion // User Interface manipulation

    #region Live Display/Streaming
    public void StartDisplay()
    {
      try
      {
        // BUSY is cleared on both outcomes. The buttons are refreshed only when the start
        // succeeded.
        SetUIBusy();

        if (m_Idea.StartDisplay())
        {
          m_bDisplaying = true;
          ClearUIBusy();
          UpdateUI(m_bDisplaying, m_bCapturing, false);
        }
        else
        {
          ClearUIBusy();
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    public void StopDisplay()
    {
      try
      {
        // This does nothing unless display is running, so it can be called freely before a switch
        // or a settings change.
        if (m_bDisplaying)
        {
          m_Idea.StopDisplay();
          m_bDisplaying = false;
          UpdateUI(m_bDisplaying, m_bCapturing, true);
          ClearUIBusy();
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    /// <summary>
    /// Live frames use two alternating buffers. If buffer 1 is still pinned, the new frame goes
    /// into buffer 2, and otherwise into buffer 1. DisplayStreamedBitmap then frees the handle of
    /// the buffer that is no longer shown, so at most one buffer stays pinned between frames.
    /// </summary>
    public void DisplayLiveImage(byte[] frame)
    {
      int nBitmapToDisplay = 0;

      //Create Bitmap from the frame copied out of the native buffer
      lock (DisplayLocker)
      {
        if (m_bDisplaying)
        {
          // The bitmap replaced is not the one shown, so it is disposed.
          if (m_StoredHandle1.IsAllocated)
          {
            nBitmapToDisplay = 2;
            m_StoredBitmap2?.Dispose();
            m_StoredBitmap2 = CreateLiveBitmap(frame, out m_StoredHandle2);
          }
          else
          {
            nBitmapToDisplay = 1;
            m_StoredBitmap1?.Dispose();
            m_StoredBitmap1 = CreateLiveBitmap(frame, out m_StoredHandle1);
          }
        }
      }

      if (nBitmapToDisplay == 1)
      {
        if (m_StoredBitmap1 != null)
        {
          DisplayStreamedBitmap(m_StoredBitmap1, nBitmapToDisplay);
        }
      }
      else if (nBitmapToDisplay == 2)
      {
        if (m_StoredBitmap2 != null)
        {
          DisplayStreamedBitmap(m_StoredBitmap2, nBitmapToDisplay);
        }
      }
    }
    /// <summary>
    /// The frame's rows are copied into an array laid out as GDI+ needs. The copy must stay pinned
    /// for as long as the returned Bitmap is used, since a GDI+ Bitmap built from a scan pointer
    /// reads the caller's memory rather than its own.
    /// </summary>
    public Bitmap CreateLiveBitmap(byte[] frame, out GCHandle myHandle)
    {
      Bitmap Bmp = null;
      try
      {
        // The frame's rows are unpadded, bytes per pixel × width, for example 3 × 640 = 1920 bytes
        // for RGB 24. GDI+ needs the stride to be a multiple of four, so each row is copied into
        // a row rounded up to one: 641 pixels of Mono 8 go into rows of 644 bytes.
        int nFrameRowBytes = m_Idea.GetBytesPerPixel(m_Idea.CaptureFormat) * m_Idea.ROILiveCaptureWidth;
        int lRowBytes = (nFrameRowBytes + 3) & ~3;
        byte[] byteArray = new byte[lRowBytes * m_Idea.ROILiveCaptureHeight];
        for (int nRow = 0; nRow < m_Idea.ROILiveCaptureHeight; nRow++)
        {
          Buffer.BlockCopy(frame, nRow * nFrameRowBytes, byteArray, nRow * lRowBytes, nFrameRowBytes);
        }

        PixelFormat bitmapFormat = GetBitmapPixelFormatFromCaptureFormat(m_CaptureFormat);
        myHandle = GCHandle.Alloc(byteArray, GCHandleType.Pinned);

        IntPtr dataPointer = new IntPtr();
        dataPointer = myHandle.AddrOfPinnedObject();

        Bmp = new Bitmap
            (m_Idea.ROILiveCaptureWidth,        // width
            m_Idea.ROILiveCaptureHeight,        // heighth
            lRowBytes,                      // bytes per row
            bitmapFormat,                   // pixel format
            dataPointer);                   // data pointer

        // A new indexed bitmap keeps its default colour palette, so a mono frame gets a grey ramp.
        // Image.Palette returns a copy, which has to be assigned back to take effect.
        if (bitmapFormat == PixelFormat.Format8bppIndexed)
        {
          ColorPalette palette = Bmp.Palette;
          for (int colorIndex = 0; colorIndex < 256; colorIndex++)
          {
            palette.Entries[colorIndex] = Color.FromArgb(255, colorIndex, colorIndex, colorIndex);
          }
          Bmp.Palette = palette;
        }

        return Bmp;
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
        // On failure the handle is returned unallocated and the result is null. DisplayLiveImage
        // checks for null, and IsAllocated stays false, so nothing gets freed.
        myHandle = new GCHandle();
        return Bmp;
      }
    }
    /// <summary>
    /// This runs on the GUI thread through Invoke, so the capture thread waits until the swap is
    /// done.
    /// </summary>
    public void DisplayStreamedBitmap(Bitmap myBitmap, int nIndexToUse)
    {
      try
      {
        if (LivePictureBox.InvokeRequired)
        {
          DisplayStreamedBitmapCallback myCallback = new DisplayStreamedBitmapCallback(DisplayStreamedBitmap);
          this.Invoke(myCallback, new object[] { myBitmap, nIndexToUse });
        }
        else
        {
          lock (DisplayLocker)
          {
            //set Image property to null prior to dispose() see:
            //http://msdn.microsoft.com/en-us/library/system.drawing.image.dispose.aspx
            LivePictureBox.Image = null;

            // Free the other buffer only after Image has been cleared, so the PictureBox never
            // draws from memory that has been unpinned.
            if (nIndexToUse == 1)
            {
              if (m_StoredHandle2.IsAllocated)
              {
                m_StoredHandle2.Free();
              }

              LivePictureBox.Image = m_StoredBitmap1;
            }
            else
            {
              if (m_StoredHandle1.IsAllocated)
              {
                m_StoredHandle1.Free();
              }

              LivePictureBox.Image = m_StoredBitmap2;
            }
          }
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    #endregion // Live Display/Streaming

    #region Record/Play
    private void StartCapture()
    {
      try
      {
        m_sRecordingFilename = Utils.CreateRecordingFilename("", "TelvaRia.Net");
        // A new file name is made for each capture. The flag follows the interface's result, so a
        // failed start leaves recording off.
        m_bCapturing = m_Idea.StartCapture(m_sRecordingFilename, m_CaptureMode);
        UpdateUI(m_bDisplaying, m_bCapturing, true);
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    private void StopCapture()
    {
      m_Idea.StopCapture();
      m_bCapturing = false;
      UpdateUI(m_bDisplaying, m_bCapturing, true);
    }
    #endregion // Record/Play

    #region Snapshot
    /// <summary>
    /// Take a snapshot based on configured or user-keyed setting; if setting is MANUAL or TRIGGER, wait for the trigger.
    /// </summary>
    private void DoSnap()
    {
      try
      {
        this.m_bSnapping = true;
        // There are three outcomes. Null means the interface is waiting for a trigger, so the flag
        // stays set until SNAPSHOT_IMAGE arrives. An enum is an error code. Anything else is the
        // finished Bitmap.
        object Obj = m_Idea.Snapshot(m_SnapshotMode, SNAP_DATA_TYPE.BITMAP);
        if (Obj == null)  //m_Idea.Snapshot(...) can return null for TRIGGER and MANUAL waiting for trigger
        {
          UpdateStatusPanel(STATUS_BAR_PANEL_PANE.CENTER, "Waiting for TRIGGER");
        }
        else if (Obj.GetType().IsEnum)
        {
          //return value here is an error code, not a Bitmap
          UpdateStatusPanel(STATUS_BAR_PANEL_PANE.CENTER, "Snapshot Error!");
          this.m_bSnapping = false;
        }
        else
        {
          this.m_bSnapping = false;
          Bitmap bmp = (Bitmap)Obj;
          QueueSnapshot(bmp);
        }

      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }

    /// <summary>
    /// Push snapshot down to the bottom of the temp image list and make sure the oldest drops with an image shift; this emulates the association list of new (top) to old(bottom).
    /// </summary>
    public void QueueSnapshot(Bitmap bmp)
    {
      // The four thumbnails form a queue with the oldest in slot 0. When the next index would be
      // 4, slot 0's box is disposed, boxes 1–3 move down to 0–2, and the new snapshot goes into
      // slot 3.
      try
      {
        int nSnapshotIndex = m_CurrentSnapshoIindex + 1;
        if (nSnapshotIndex >= m_MaxNumSnapshot)
        {
          this.Controls.Remove(m_SnapshotPictureBox[0]);
          m_SnapshotPictureBox[0].Dispose();

          for (int i = 0; i < m_MaxNumSnapshot - 1; i++)
          {
            m_SnapshotPictureBox[i] = m_SnapshotPictureBox[i + 1];
            m_SnapshotPictureBox[i].Invalidate();
          }

          m_SnapshotPictureBox[m_MaxNumSnapshot - 1] = null;
          nSnapshotIndex = m_MaxNumSnapshot - 1;
        }

        //NOTE: The size of the current buffer that is using this image could be different from the image here.
        int bytesPerPixel = m_Idea.GetBytesPerPixel(m_Idea.CaptureFormat); //not available until Open() is complete
        Rectangle rect_original = new Rectangle(0, 0, bmp.Width, bmp.Height);
        // GDI+ pads each row of bytes per pixel × width to a multiple of four bytes. The destination
        // bitmap must have the same size as the source, since the same rectangle locks both.
        int arraySize = (((bytesPerPixel * bmp.Width + 3) & ~3) * bmp.Height);
        byte[] rgbValues = new byte[arraySize];

        BitmapData bmpData_original = bmp.LockBits(rect_original, ImageLockMode.ReadWrite, bmp.PixelFormat);
        Marshal.Copy(bmpData_original.Scan0, rgbValues, 0, arraySize);
        bmp.UnlockBits(bmpData_original);

        this.m_SnapshotBmp[nSnapshotIndex] = new Bitmap(m_Idea.ROISnapWidth, m_Idea.ROISnapHeight, bmp.PixelFormat);

        //Fill the destination palette if source image is 8bpp palettized
        if (bmp.PixelFormat == PixelFormat.Format8bppIndexed)
        {
          // Image.Palette returns a copy, so the grey ramp has to be assigned back to take effect.
          // A new indexed bitmap otherwise keeps its default palette.
          ColorPalette palette = this.m_SnapshotBmp[nSnapshotIndex].Palette;

          //Fill the palette with a grey linear to make the image look better.
          for (int colorIndex = 0; colorIndex < 256; colorIndex++)
          {
            palette.Entries[colorIndex] = Color.FromArgb(255, colorIndex, colorIndex, colorIndex);
          }

          this.m_SnapshotBmp[nSnapshotIndex].Palette = palette;
        }

        BitmapData bmpData_new = this.m_SnapshotBmp[nSnapshotIndex].LockBits(rect_original, ImageLockMode.WriteOnly, this.m_SnapshotBmp[nSnapshotIndex].PixelFormat);
        Marshal.Copy(rgbValues, 0, bmpData_new.Scan0, arraySize);
        this.m_SnapshotBmp[nSnapshotIndex].UnlockBits(bmpData_new);

        int nNextSnapshotIndex = m_CurrentSnapshoIindex;
        m_CurrentSnapshoIindex = nSnapshotIndex;
        // The first snapshot opens the thumbnail column, so the live view is laid out again and
        // narrowed to make room.
        if (nNextSnapshotIndex == -1)
        {
          OnFormResized(null, null);
        }

        if (m_CurrentSnapshoIindex >= m_MaxNumSnapshot)
        {
          m_CurrentSnapshoIindex = 0;
        }

        DisplaySnapshot(this.m_SnapshotBmp[nSnapshotIndex], nSnapshotIndex);

        if (m_bSaveSnapshot)
        {
          string destPath = m_snapFolder + m_sSnapshotFilename;
          // With saving on, every snapshot is written to the same file name, so each one replaces
          // the last.
          SaveImage(this.m_SnapshotBmp[nSnapshotIndex], destPath);
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    /// <summary>
    /// Load a snapshot into its snapshot PictureBox control.
    /// </summary>
    /// <remarks>
    /// This method may get called from the IdeaVideoInterface asynchronous callback thread and must use Invoke() to run on the main GUI thread.
    /// </remarks>
    public void DisplaySnapshot(Bitmap myBitmap, int nSnapshotIndex)
    {
      try
      {
        if (LivePictureBox.InvokeRequired)
        {
          DisplayStreamedBitmapCallback myCallback = new DisplayStreamedBitmapCallback(DisplaySnapshot);
          this.Invoke(myCallback, new object[] { myBitmap, nSnapshotIndex });
        }
        else
        {
          lock (DisplayLocker)
          {
            if (m_SnapshotPictureBox[nSnapshotIndex] == null)
            {
              m_SnapshotPictureBox[nSnapshotIndex] = new PictureBox();

              m_SnapshotPictureBox[nSnapshotIndex].Location = new System.Drawing.Point(0, 0);
              string szName = string.Format("PictureBox{0}", nSnapshotIndex);
              m_SnapshotPictureBox[nSnapshotIndex].Name = szName;
              m_SnapshotPictureBox[nSnapshotIndex].Size = new System.Drawing.Size(0, 0);
              m_SnapshotPictureBox[nSnapshotIndex].TabStop = false;
              m_SnapshotPictureBox[nSnapshotIndex].Visible = true;
              m_SnapshotPictureBox[nSnapshotIndex].SizeMode = PictureBoxSizeMode.StretchImage;

              this.Controls.Add(m_SnapshotPictureBox[nSnapshotIndex]);
            }

            //Create a popup menu each time when snapshot is taken
            ToolStripMenuItem toolStripItem = new ToolStripMenuItem("Save File As");
            toolStripItem.ToolTipText = "Select to save the snapshot image";

            //Adding the menu item once per instance
            if (AddMenuItemOnce == true)
            {
              this.SaveSnapshotContextMenuStrip.Items.Add(toolStripItem);

              AddMenuItemOnce = false;
            }

            //Setting the ContextMenu of the picture box in case it has been reset 
            //by the picture box user (e.g., PictureBox.Image = null)
            m_SnapshotPictureBox[nSnapshotIndex].ContextMenuStrip = this.SaveSnapshotContextMenuStrip;

            //Adding the event handler
            //unregister first: every box shares the one menu, also after the boxes were cleared
            m_SnapshotPictureBox[nSnapshotIndex].ContextMenuStrip.MouseClick -= new MouseEventHandler(SaveSnapshotContextMenuStrip_click);

            //add new event handler after unregistering the old one
            m_SnapshotPictureBox[nSnapshotIndex].ContextMenuStrip.MouseClick += new MouseEventHandler(SaveSnapshotContextMenuStrip_click);

            m_SnapshotPictureBox[nSnapshotIndex].Image = myBitmap;
            m_SnapshotPictureBox[nSnapshotIndex].Invalidate();
            OnFormResized(null, null);
          }
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }

    //Added to use the similar menu strip as in other PictureBox (Snapshot box)
    private void SaveSnapshotContextMenuStrip_click(object sender, EventArgs e)
    {
      // Only names "SaveFileIndex 0" to "SaveFileIndex 3" are recognised, matching
      // m_MaxNumSnapshot = 4. Any other name throws.
      ContextMenuStrip switchCandidate = sender as ContextMenuStrip;
      int candidateIndex = -1;
      if (switchCandidate != null)
      {
        // All thumbnails share this menu, so it is named after the one it was opened on.
        switchCandidate.Name = "SaveFileIndex " + Array.IndexOf(m_SnapshotPictureBox, switchCandidate.SourceControl);
        if (switchCandidate.Name == "SaveFileIndex 0")
        {
          candidateIndex = 0;
        }
        else if (switchCandidate.Name == "SaveFileIndex 1")
        {
          candidateIndex = 1;
        }
        else if (switchCandidate.Name == "SaveFileIndex 2")
        {
          candidateIndex = 2;
        }
        else if (switchCandidate.Name == "SaveFileIndex 3")
        {
          candidateIndex = 3;
        }
        else
        {
          throw new IndexOutOfRangeException("Index received: {0}");
        }
      }
      else
      {
        throw new ArgumentException("Unexpected sender");
      }

      ShowSaveDialog(candidateIndex);
    }

    private void ShowSaveDialog(int index)
    {
      SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      saveFileDialog.Filter = "Images|*.png;*.bmp;*.jpg";
      saveFileDialog.InitialDirectory = m_snapFolder;
      saveFileDialog.FileName = m_sSnapshotFilename;

      if (saveFileDialog.ShowDialog() == DialogResult.OK)
      {
        string extension = Path.GetExtension(saveFileDialog.FileName);
        if ((m_SnapshotPictureBox != null) && (saveFileDialog.FileName != null))
        {
          SaveImage(m_SnapshotPictureBox[index].Image, saveFileDialog.FileName);
        }
      }
    }
    /// <summary>
    /// Save an image in the format named by its file extension (bmp, gif, png), defaulting to Jpeg.
    /// </summary>
    private static void SaveImage(Image im, string destPath)
    {
      // The format is chosen by substring anywhere in the path, in any case, and later checks
      // win, so "a.bmp.PNG" is saved as PNG. Any other extension, ".jpg" included, falls back to
      // JPEG.
      ImageFormat imageFormat = ImageFormat.Jpeg;
      string sLowerPath = destPath.ToLowerInvariant();
      if (sLowerPath.Contains(".bmp"))
      {
        imageFormat = ImageFormat.Bmp;
      }
      if (sLowerPath.Contains(".gif"))
      {
        imageFormat = ImageFormat.Gif;
      }
      if (sLowerPath.Contains(".png"))
      {
        imageFormat = ImageFormat.Png;
      }

      im.Save(destPath, imageFormat);
    }
    /// <summary>
    /// Stack the snapshot thumbnails vertically in the snapshot area.
    /// </summary>
    private void ResizeSnapshots(System.Drawing.Point SnapAreaTopLeft, int nSnapAreaWidth, int nSnapAreaHeight)
    {
      try
      {
        // With slot 0 empty, no snapshot exists, so any boxes are collapsed to zero size instead
        // of being laid out.
        if (m_SnapshotPictureBox[0] == null)
        {
          for (int i = 0; i < m_MaxNumSnapshot; i++)
          {
            if (m_SnapshotPictureBox[i] != null)
            {
              m_SnapshotPictureBox[i].Width = 0;
              m_SnapshotPictureBox[i].Height = 0;
            }
          }
        }
        else
        {
          int nNumImages = 0;
          for (int i = 0; i < m_MaxNumSnapshot; i++)
          {
            if (m_SnapshotPictureBox[i] != null)
            {
              nNumImages++;
            }
          }

          if (nNumImages > 0)
          {
            System.Drawing.Point SnapTopLeft = new System.Drawing.Point(0, 0);
            SnapTopLeft = SnapAreaTopLeft;

            for (int i = 0; i < m_MaxNumSnapshot; i++)
            {
              if (m_SnapshotPictureBox[i] != null)
              {
                // Each thumbnail is 10 px narrower than the column and keeps its image's aspect
                // ratio. For example, a 122 px column and a 640×480 image give 112×84, and the
                // next thumbnail starts 94 px lower. Every box in the array must already have an
                // Image.
                int nTargetWidth = nSnapAreaWidth - 10;
                double TargetAspectRatio = (double)m_SnapshotPictureBox[i].Image.Width / (double)m_SnapshotPictureBox[i].Image.Height;
                int nHeight = (int)((double)nTargetWidth / TargetAspectRatio);

                m_SnapshotPictureBox[i].Width = nTargetWidth;
                m_SnapshotPictureBox[i].Height = nHeight;
                m_SnapshotPictureBox[i].Location = SnapTopLeft;

                SnapTopLeft.Y = SnapTopLeft.Y + nHeight + 10;
              }
            }
          }
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    /// <summary>
    /// Return the next snapshot index in the range m_MaxNumSnapshot.
    /// </summary>
    private int GetNextSnapshotIndex()
    {
      m_CurrentSnapshoIindex++;
      if (m_CurrentSnapshoIindex >= m_MaxNumSnapshot)
      {
        m_CurrentSnapshoIindex = 0;
      }

      return m_CurrentSnapshoIindex;
    }
    #endregion // Snapshot

    #region Idea Interface and Callback
    /// <summary>
    /// Event callback used to indicate it's time to connect to IDEA; called on GUI thread.
    /// </summary>
    public void SetIdeaInterface(IDEA_INTERFACE_TYPE IdeaInterface)
    {
      try
      {
        // API_DLL keeps the previous interface type, and opening goes ahead with it.
        if (IdeaInterface == IDEA_INTERFACE_TYPE.API_DLL)
        {
          // IdeaInterface_API_DLL not yet supported.
          MessageBox.Show("Not Implemented!", "Not Implemented!", MessageBoxButtons.OK);
        }
        else
        {
          m_IdeaInterfaceType = IdeaInterface;
        }

        InitializeStatusBar();
        // If opening fails the application exits instead of running without an interface.
        if (InitializeIdea())
        {
          InitializeSettings();
          ClearUIBusy();
          UpdateUI(m_bDisplaying, m_bCapturing, false);
        }
        else
        {
          //Shut down the application so it does not hang around without an interface
          Application.Exit();
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    /// <summary>
    /// Event callback to rebuild and reconnect IdeaVideoInterface object.
    /// </summary>
    /// <remarks>
    /// Note that the callback is called here from within a callback and therefore, calling
    /// IDEA Video Interface re-init stuff (OnSettingsChanged()) in the Callback() context would be a bad thing
    /// to do; therefore BeginInvoke is used to defer the operation.
    /// </remarks>
    private void ChangeIdeaInterface(IDEA_INTERFACE_TYPE newIdeaInterface)
    {
      // This does nothing when the type is unchanged. The old interface is closed here, and the
      // new one is opened later through a posted SetIdeaInterface.
      if (m_IdeaInterfaceType != newIdeaInterface)
      {
        this.StopDisplay();
        SetUIBusy();
        UpdateUI(m_bDisplaying, m_bCapturing, true);
        CloseIdea();

        SetIdeaInterfaceCallback myFuncCallback = new SetIdeaInterfaceCallback(SetIdeaInterface);
        this.BeginInvoke(myFuncCallback, new object[] { newIdeaInterface });
      }
    }
    /// <summary>
    /// Create and open IDEA Video Interface object; entry point for starting IDEA Video Interface stuff.
    /// </summary>
    private bool InitializeIdea()
    {
      try
      {
        if (m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.API)
        {
          m_Idea = new IdeaInterface_API(IdeaInterfaceMessageCallback, LivePictureBox, null);
          this.Text = "TelvaRia.net - IdeaInterface_API";
        }
        else if (m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.DIRECT_SHOW)
        {
          m_Idea = new IdeaInterface_DirectShow(IdeaInterfaceMessageCallback, LivePictureBox, null);
          this.Text = "TelvaRia.net - IdeaInterface_DirectShow";
        }

        // On a failed open the object is disposed and cleared, so m_Idea is null afterwards.
        m_bIdeaIsOpen = m_Idea.Open();

        if (m_bIdeaIsOpen)
        {
          //force a resize of the picture box
          OnFormResized(null, null);
        }
        else
        {
          m_Idea.Dispose();
          m_Idea = null;
          return false;
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
        return false;
      }
      return true;
    }
    /// <summary>
    /// Close IDEA Video Interface object, destroying dynamic controls and file handles.
    /// </summary>
    private void CloseIdea()
    {
      try
      {
        // m_Idea is cleared afterwards, so repeated calls, for example ExecuteClose followed by
        // OnClosing, do nothing. UI elements are released only when an interface existed.
        if (m_Idea != null)
        {
          // The interface is closed before it is disposed.
          m_Idea.Close();
          m_Idea.Dispose();
          m_Idea = null;
          CloseUIElements();
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    public bool CanDoMono()
    {
      // return true if we can't tell until the start of the next capture
      if (m_Idea == null)
      {
        return true;
      }
      return m_Idea.m_bCanDoMono;
    }
    #endregion // Idea Interface and Callback

    /// <summary>
    /// Make a PixelFormat from IDEA color format.
    /// </summary>
    private PixelFormat GetBitmapPixelFormatFromCaptureFormat(IDEA_TYPE captureFormat)
    {
      // Any format other than MONO_8 or RGB_24 maps to 32bpp RGB.
      PixelFormat bitmapFormat = PixelFormat.Undefined;

      if (captureFormat == IDEA_TYPE.IDEA_TYPE_MONO_8)
        bitmapFormat = PixelFormat.Format8bppIndexed;
      else if (captureFormat == IDEA_TYPE.IDEA_TYPE_RGB_24)
        bitmapFormat = PixelFormat.Format24bppRgb;
      else
        bitmapFormat = PixelFormat.Format32bppRgb;

      return bitmapFormat;
    }

    #region Event call backs from IdeaVideoInterface
    /// <summary>
    /// IDEA Callback (from background thread).
    /// </summary>
    /// <remarks>
    /// Switch messages to handle various bits of callback stuff from the interface module.
    /// </remarks>
    public void OnIdeaInterfaceMessage(MESSAGE_FROM_IDEA_INTERFACE IdeaMessage, System.Object IdeaMessageObject)
    {
      // Everything here runs on the interface's background thread. Work that touches controls is
      // posted with BeginInvoke, and UpdateUI marshals itself.
      try
      {
        switch (IdeaMessage)
        {
          case MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_WAIT_TRIGGER:
            {
              this.BeginInvoke(UpdateSBCallback, new object[] { STATUS_BAR_PANEL_PANE.CENTER, "Waiting for TRIGGER" });

              //Reset the status bar frame count while waiting for a trigger.
              string strFrameNum = string.Format("Frame: {0}, Frames/Sec: {1}, Frames Dropped: {2}", 0, 0, 0);
              this.BeginInvoke(UpdateSBCallback, new object[] { STATUS_BAR_PANEL_PANE.LEFT, strFrameNum });
              break;
            }
          case MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_START:
            {
              m_FrameCounter = 0;
              m_LastFrameCounter = 0;
              m_FramesDropped = 0;
              this.BeginInvoke(UpdateSBCallback, new object[] { STATUS_BAR_PANEL_PANE.CENTER, "RECORDING" });
              break;
            }
          case MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_STOP:
            {
              // Stopping the stopwatch freezes the last frame rate until the next capture resets
              // it.
              m_CaptureStopwatch.Stop();

              ClearUIBusy();
              m_bCapturing = false;
              UpdateUI(m_bDisplaying, m_bCapturing, true);
              this.BeginInvoke(UpdateSBCallback, new object[] { STATUS_BAR_PANEL_PANE.CENTER, "" });
              break;
            }
          // The frame rate is frames × 1000 / elapsed ms in integer math. For example, frame 300
          // after 10000 ms gives 30. The uint product stays exact only while the frame number is
          // below 4294967.
          case MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_IMAGE:
            {
              //track frame rate by keeping a tally of frames and dividing by elapsed time
              if (m_FrameCounter == 0)
              {
                m_CaptureStopwatch.Reset();
                m_CaptureStopwatch.Start();
              }

              IdeaImageInfo imageInfo = (IdeaImageInfo)IdeaMessageObject;
              m_FrameCounter = imageInfo.frameNumber;
              // Frame numbers are taken to increase. Going from 10 to 13 counts 13 − 10 − 1 = 2
              // dropped frames, and consecutive frames add 0.
              if (m_FrameCounter != 0)
              {
                uint framesDroppedSinceLast = m_FrameCounter - m_LastFrameCounter - 1;
                m_FramesDropped = m_FramesDropped + framesDroppedSinceLast;
              }

              m_LastFrameCounter = m_FrameCounter;

              double fTrueFPS = 0;
              if (m_CaptureStopwatch.ElapsedMilliseconds != 0)
              {
                fTrueFPS = (long)(m_FrameCounter * 1000u) / m_CaptureStopwatch.ElapsedMilliseconds;
              }

              //Update the status bar.
              string strFrameNum = string.Format("Frame: {0}, Frames/Sec: {1}, Frames Dropped: {2}", m_FrameCounter, fTrueFPS, m_FramesDropped);
              this.BeginInvoke(UpdateSBCallback, new object[] { STATUS_BAR_PANEL_PANE.LEFT, strFrameNum });
              break;
            }
          case MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_ERROR:
            {
              // The buttons are refreshed with literal false values, so they do not depend on the
              // order in which the flags are cleared.
              ClearUIBusy();
              UpdateUI(false, false, false);
              m_bCapturing = false;
              this.BeginInvoke(UpdateSBCallback, new object[] { STATUS_BAR_PANEL_PANE.CENTER, "CAPTURE ERROR" });
              break;
            }
          case MESSAGE_FROM_IDEA_INTERFACE.DISPLAY_IMAGE:
            {
              DisplayLiveImageCallback myCallback = new DisplayLiveImageCallback(DisplayLiveImage);
              // The driver takes its buffer back as soon as this call returns, so the frame is
              // copied here and only the copy crosses threads.
              byte[] frame = new byte[m_Idea.GetBytesPerPixel(m_Idea.CaptureFormat) * m_Idea.ROILiveCaptureWidth * m_Idea.ROILiveCaptureHeight];
              Marshal.Copy((IntPtr)IdeaMessageObject, frame, 0, frame.Length);
              this.BeginInvoke(myCallback, new object[] { frame });
              break;
            }
          case MESSAGE_FROM_IDEA_INTERFACE.SNAPSHOT_IMAGE:
            {
              // In trigger-once mode the flag is cleared here, so the snapshot is not re-armed
              // below.
              if (m_Idea.SnapshotTriggerOnce)
              {
                m_bSnapping = false;
              }

              QueueSnapshotCallback myCallback = new QueueSnapshotCallback(QueueSnapshot);
              this.BeginInvoke(myCallback, new object[] { (Bitmap)IdeaMessageObject });
              this.BeginInvoke(UpdateSBCallback, new object[] { STATUS_BAR_PANEL_PANE.CENTER, "" });
              UpdateUI(m_bDisplaying, m_bCapturing, true);

              // BeginInvoke runs in posting order, so the next DoSnap runs only after
              // QueueSnapshot has stored this image.
              if (m_bSnapping)
              {
                //start next snapshot
                SnapshotCallback func_snap = new SnapshotCallback(DoSnap);
                this.BeginInvoke(func_snap);
              }
              break;
            }
          case MESSAGE_FROM_IDEA_INTERFACE.SNAPSHOT_ERROR:
          case MESSAGE_FROM_IDEA_INTERFACE.SNAPSHOT_CANCELLED:
            {
              m_bSnapping = false;
              break;
            }
          case MESSAGE_FROM_IDEA_INTERFACE.SETTINGS_CHANGED:
            {
              // Only the API interfaces deliver an IdeaApiSettings object. Applying it is deferred
              // because it restarts the display, which should not happen inside the interface
              // callback.
              if ((m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.API) || (m_IdeaInterfaceType == IDEA_INTERFACE_TYPE.API_DLL))
              {
                IdeaApiSettings apiSettings = (IdeaApiSettings)IdeaMessageObject;
                TelvaRiaSettings settings = new TelvaRiaSettings();

                settings.CaptureMode = apiSettings.CaptureMode;
                settings.SnapshotMode = apiSettings.SnapshotMode;
                settings.bSnapshotTriggerOnce = apiSettings.bSnapshotTriggerOnce;
                settings.CaptureFormat = apiSettings.CaptureFormat;
                settings.bRecordingEnabled = apiSettings.bRecordingEnabled;
                settings.sRecordingFilename = apiSettings.sRecordingFilename;
                settings.sVideoFormatFile = apiSettings.sVideoFormatFile;
                settings.bAutoDetect = apiSettings.bAutoDetect;
                settings.bAutoSwitch = apiSettings.bAutoSwitch;
                settings.SelectedInput = apiSettings.SelectedInput;

                DemoSettingsChangedCallback callback = new DemoSettingsChangedCallback(OnSettingsChanged);
                this.BeginInvoke(callback, new object[] { settings });
              }
              break;
            }
          case MESSAGE_FROM_IDEA_INTERFACE.FORMAT_CHANGED:
            {
              // The pixel format used for later live bitmaps follows this field.
              IdeaImageFormat format = (IdeaImageFormat)IdeaMessageObject;
              m_CaptureFormat = format.Format;
              break;
            }
          default:
            {
              break;
            }
        }
      }
      catch (Exception Ex)
      {
        Console.WriteLine("Exception caught: {0}", Ex);
      }
    }
    #endregion // Event callback from IdeaVideoInterface

    #region Windows Form Designer generated code
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
      this.toolStrip = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonDemoSettings = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonIdeaSettings = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripPlayButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripRecordButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSnapshotButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripButtonTrigger = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.tabPage3 = new System.Windows.Forms.TabPage();
      this.tabPage4 = new System.Windows.Forms.TabPage();
      this.tabPage5 = new System.Windows.Forms.TabPage();
      this.LivePictureBox = new System.Windows.Forms.PictureBox();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.toolStrip.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.LivePictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // toolStrip
      // 
      this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonDemoSettings,
            this.toolStripButtonIdeaSettings,
            this.toolStripSeparator3,
            this.toolStripPlayButton,
            this.toolStripRecordButton,
            this.toolStripSnapshotButton,
            this.toolStripSeparator1,
            this.toolStripButtonTrigger,
            this.toolStripSeparator2});
      this.toolStrip.Location = new System.Drawing.Point(0, 0);
      this.toolStrip.Name = "toolStrip";
      this.toolStrip.Size = new System.Drawing.Size(1138, 25);
      this.toolStrip.TabIndex = 0;
      this.toolStrip.Text = "toolStrip";
      // 
      // toolStripButtonDemoSettings
      // 
      this.toolStripButtonDemoSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonDemoSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDemoSettings.Image")));
      this.toolStripButtonDemoSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonDemoSettings.Name = "toolStripButtonDemoSettings";
      this.toolStripButtonDemoSettings.Size = new System.Drawing.Size(23, 22);
      this.toolStripButtonDemoSettings.Text = "toolStripButtonDemoSettings";
      this.toolStripButtonDemoSettings.ToolTipText = "TelvaRia Settings";
      this.toolStripButtonDemoSettings.Click += new System.EventHandler(this.OnSettings_Click);
      this.toolStripButtonDemoSettings.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripButtonDemoSettings_Paint);
      // 
      // toolStripButtonIdeaSettings
      // 
      this.toolStripButtonIdeaSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonIdeaSettings.Image = global::TelvaRia.Net.Properties.Resources.wrench;
      this.toolStripButtonIdeaSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonIdeaSettings.Name = "toolStripButtonIdeaSettings";
      this.toolStripButtonIdeaSettings.Size = new System.Drawing.Size(23, 22);
      this.toolStripButtonIdeaSettings.Text = "toolStripButtonIdeaSettings";
      this.toolStripButtonIdeaSettings.ToolTipText = "Idea Interface Settings";
      this.toolStripButtonIdeaSettings.Click += new System.EventHandler(this.OnIdeaSettings_Click);
      this.toolStripButtonIdeaSettings.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripButtonIdeaSettings_Paint);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
      // 
      // toolStripPlayButton
      // 
      this.toolStripPlayButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripPlayButton.Image = global::TelvaRia.Net.Properties.Resources.Play;
      this.toolStripPlayButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripPlayButton.Name = "toolStripPlayButton";
      this.toolStripPlayButton.Size = new System.Drawing.Size(23, 22);
      this.toolStripPlayButton.Text = "toolStripPlayButton";
      this.toolStripPlayButton.ToolTipText = "Start/Stop Display";
      this.toolStripPlayButton.Click += new System.EventHandler(this.OnDisplay_Click);
      this.toolStripPlayButton.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripPlayButton_Paint);
      // 
      // toolStripRecordButton
      // 
      this.toolStripRecordButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripRecordButton.Image = global::TelvaRia.Net.Properties.Resources.StopRecord;
      this.toolStripRecordButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripRecordButton.Name = "toolStripRecordButton";
      this.toolStripRecordButton.Size = new System.Drawing.Size(23, 22);
      this.toolStripRecordButton.Text = "toolStripRecordButton";
      this.toolStripRecordButton.ToolTipText = "Start/Stop Capture";
      this.toolStripRecordButton.Click += new System.EventHandler(this.OnCapture_Click);
      this.toolStripRecordButton.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripRecordButton_Paint);
      // 
      // toolStripSnapshotButton
      // 
      this.toolStripSnapshotButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripSnapshotButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSnapshotButton.Image")));
      this.toolStripSnapshotButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripSnapshotButton.Name = "toolStripSnapshotButton";
      this.toolStripSnapshotButton.Size = new System.Drawing.Size(23, 22);
      this.toolStripSnapshotButton.Text = "toolStripSnapshotButton";
      this.toolStripSnapshotButton.ToolTipText = "Snapshot";
      this.toolStripSnapshotButton.Click += new System.EventHandler(this.OnSnapshot_Click);
      this.toolStripSnapshotButton.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripSnapshotButton_Paint);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // toolStripButtonTrigger
      // 
      this.toolStripButtonTrigger.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonTrigger.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTrigger.Image")));
      this.toolStripButtonTrigger.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonTrigger.Name = "toolStripButtonTrigger";
      this.toolStripButtonTrigger.Size = new System.Drawing.Size(23, 22);
      this.toolStripButtonTrigger.Text = "T";
      this.toolStripButtonTrigger.ToolTipText = "Trigger";
      this.toolStripButtonTrigger.Click += new System.EventHandler(this.OnTrigger_Click);
      this.toolStripButtonTrigger.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripButtonTrigger_Paint);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      // 
      // tabPage1
      // 
      this.tabPage1.Location = new System.Drawing.Point(0, 0);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Size = new System.Drawing.Size(200, 100);
      this.tabPage1.TabIndex = 0;
      // 
      // tabPage2
      // 
      this.tabPage2.Location = new System.Drawing.Point(0, 0);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Size = new System.Drawing.Size(200, 100);
      this.tabPage2.TabIndex = 0;
      // 
      // tabPage3
      // 
      this.tabPage3.Location = new System.Drawing.Point(0, 0);
      this.tabPage3.Name = "tabPage3";
      this.tabPage3.Size = new System.Drawing.Size(200, 100);
      this.tabPage3.TabIndex = 0;
      // 
      // tabPage4
      // 
      this.tabPage4.Location = new System.Drawing.Point(0, 0);
      this.tabPage4.Name = "tabPage4";
      this.tabPage4.Size = new System.Drawing.Size(200, 100);
      this.tabPage4.TabIndex = 0;
      // 
      // tabPage5
      // 
      this.tabPage5.Location = new System.Drawing.Point(0, 0);
      this.tabPage5.Name = "tabPage5";
      this.tabPage5.Size = new System.Drawing.Size(200, 100);
      this.tabPage5.TabIndex = 0;
      // 
      // LivePictureBox
      // 
      this.LivePictureBox.BackColor = System.Drawing.SystemColors.ControlDarkDark;
      this.LivePictureBox.Location = new System.Drawing.Point(12, 28);
      this.LivePictureBox.Name = "LivePictureBox";
      this.LivePictureBox.Size = new System.Drawing.Size(260, 221);
      this.LivePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.LivePictureBox.TabIndex = 1;
      this.LivePictureBox.TabStop = false;
      // 
      // imageList1
      // 
      this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // Form1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1138, 649);
      this.Controls.Add(this.LivePictureBox);
      this.Controls.Add(this.toolStrip);
      this.Name = "Form1";
      this.Text = "TelvaRia.net";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
      this.Load += new System.EventHandler(this.OnLoaded);
      this.ResizeEnd += new System.EventHandler(this.OnFormResized);
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.LivePictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    #region Delegate handler defintions - for thread synchronization
    // Delegates used to marshal calls from the Idea interface thread to the GUI thread.

    public delegate void UpdateStatusBarFrameRateCallback(uint currentFrameRate);
    /// <summary>
    /// These delegates carry calls from the interface thread to the GUI thread through Invoke or
    /// BeginInvoke.
    /// </summary>
    public delegate void SetIdeaInterfaceCallback(IDEA_INTERFACE_TYPE IdeaInterfaceType);
    public delegate void UpdateStatusBarInfoPanelCallback(STATUS_BAR_PANEL_PANE pane, string strInfo);
    public delegate void UpdateUICallback(bool bStartLive, bool bStartRecord, bool bUpdateImmediately);
    public delegate void DisplayLiveImageCallback(byte[] frame);
    public delegate void DisplayStreamedBitmapCallback(Bitmap bmp, int nIndexToUse);
    public delegate void SnapshotCallback();
    public delegate void QueueSnapshotCallback(Bitmap bmp);
    public delegate void IdeaInterfaceCallback(MESSAGE_FROM_IDEA_INTERFACE IdeaMessage, System.Object IdeaMessageObject);
    #endregion
  }
}

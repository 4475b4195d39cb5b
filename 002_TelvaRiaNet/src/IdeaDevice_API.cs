/*
 * Drives one frame-grabber board through the IDEA_DEFS native calls: it claims the board chosen
 * from a board report, loads a register set from a CHP format file into an image handle, and then
 * runs live display, streamed capture into an AVI file, and single snapshots against that handle.
 * Settings are kept under a fixed HKEY_CURRENT_USER key. They are loaded in the constructor,
 * edited through a dialog callback and written back by SaveSettings. Open must follow construction
 * before any streaming call, because Open supplies the board handle m_nBH and SetVideoFormatFile
 * supplies m_hImageHandle. Capture and triggered snapshots give managed event handles to the
 * driver and wait on them in worker threads, which report frames and state to the host through
 * SendIdeaMessage; live display instead receives each buffer through the OnDisplayBuffer callback.
 * Generic Get and Set calls are routed by property name, and for board controls they pick a
 * marshalling layout from the data size the driver reports.
 */
namespace TelvaRia.Net
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.Win32;


    /// <summary>
    /// Each instance serves the device index passed to its constructor. It keeps that board's
    /// handle, its cached register set, the managed events whose raw handles the driver signals,
    /// and the worker threads that wait on them. This state is shared by the caller's thread, the
    /// capture and snap threads and the display callback.
    /// </summary>
    class IdeaDevice_API : IdeaDevice
    {
        /// <summary>
        /// Negative return codes of bhHP_Claim. Open tells only HPCLAIM_IN_USE apart; every other
        /// non-positive handle becomes an exception inside Open.
        /// </summary>
        private enum IDEA_ERRORS
        {
            HPCLAIM_NO_VXD = -2,
            HPCLAIM_NO_HDP = -3,
            HPCLAIM_TOOMANY = -4,
            HPCLAIM_IN_USE = -5,
            HPCLAIM_ALLOC = -6,
            HPCLAIM_PARAM = -7,
            HPCLAIM_DOSMEM = -8,
            HPCLAIM_VXD_REV = -9,
            HPCLAIM_PITCH = -10
        }

        /// <summary>
        /// Positions of the four events in the array that CaptureThread waits on. WaitAny returns
        /// the index of the signalled handle, so this order must match that array exactly, or
        /// start, stop, buffer and error would reach the wrong case.
        /// </summary>
        private enum EVENT_INDEX
        {
            START = 0,
            STOP = 1,
            BUFFER = 2,
            ERROR = 3
        }

        private const int MAX_BOARDS = 8;
        /// <summary>
        /// Values of zero or below mean no board is claimed; Open resets it to 0 when claiming
        /// throws, and Close resets it after releasing the board.
        /// </summary>
        private short m_nBH;                               // Board handle
        /// <summary>
        /// Capability word read by QueryBoardCaps; bit 0x0004_0000 decides m_bCanDoMono.
        /// </summary>
        private uint m_dwCaps;

        public bool m_bValidCHPLoaded = false;
        /// <summary>
        /// Register set loaded from the CHP file. Image size, black level, gain, interlace and
        /// vertical frequency are all read from its lRegisters, and a copy of it is marshalled into
        /// each register-set control call.
        /// </summary>
        private RSET m_RSet;
        /// <summary>
        /// Nonzero once ihHD_Allocate has run in SetVideoFormatFile; the buffers behind it are
        /// released with eHD_DeallocateAll.
        /// </summary>
        private nint m_hImageHandle = IntPtr.Zero;
        /// <summary>
        /// Number of stream buffers requested from the driver in PrepareCapture.
        /// </summary>
        private uint m_dwBufferCount = 10;
        private LIVESTREAM_INFO m_LiveStreamInfo;
        private SNAP_CONTROL m_SnapControl;
        /// <summary>
        /// Pins the managed snapshot array so the driver can write into it, even after Snapshot has
        /// returned in triggered mode. The next Snapshot or Dispose frees it, so a raw pointer
        /// returned by Snapshot stays valid only until then.
        /// </summary>
        private System.Runtime.InteropServices.GCHandle m_hSnapData;
        /// <summary>
        /// Snapshot sets this before a triggered snap. The snap thread clears it when the image
        /// arrives, or a second Snapshot call clears it to cancel. The snap thread loops only while
        /// it is true.
        /// </summary>
        private bool m_bSnapPending;
        /// <summary>
        /// Header pointer of the stream buffer last taken by GetCaptureData;
        /// ReleaseStreamImageBuffer hands this value back, so each release must follow its own get.
        /// </summary>
        private nint m_StreamIntPtrToVidHeader = IntPtr.Zero;
        /// <summary>
        /// Header pointer the driver last passed to OnDisplayBuffer; ReleaseDisplayImageBuffer
        /// returns it.
        /// </summary>
        private nint m_DisplayIntPtrToVidHeader = IntPtr.Zero;

        /// <summary>
        /// Unmanaged copy of m_LiveStreamInfo. It is allocated on the first PrepareCapture,
        /// overwritten on later ones, and passed to eHD_LiveStreamClose when the capture thread
        /// ends.
        /// </summary>
        private nint m_pLiveStreamInfo = IntPtr.Zero;
        private nint m_pLiveDisplayInfo = IntPtr.Zero;
        /// <summary>
        /// Raw handles of the managed EventWaitHandles below, given to the driver. They are valid
        /// only while the matching managed handle is open, and CleanUpEventWaitHandles zeroes them
        /// after closing those handles.
        /// </summary>
        private nint m_hStartEvent = IntPtr.Zero;
        private nint m_hStopEvent = IntPtr.Zero;
        private nint m_hBufferEvent = IntPtr.Zero;
        private nint m_hErrorEvent = IntPtr.Zero;
        private nint m_hTriggerEvent = IntPtr.Zero;
        private nint m_hSnapEvent = IntPtr.Zero;
        private nint m_pBitmapInfo = IntPtr.Zero;
        private System.Threading.EventWaitHandle m_ewhCaptureStart;
        private System.Threading.EventWaitHandle m_ewhCaptureStop;
        private System.Threading.EventWaitHandle m_ewhCaptureBuffer;
        private System.Threading.EventWaitHandle m_ewhCaptureError;
        private System.Threading.EventWaitHandle m_ewhTrigger;
        private System.Threading.EventWaitHandle m_ewhSnapComplete;

        private bool m_bTriggerEnabled;
        private int m_nSnapshotTriggerSelect;

        private int m_nBlackLevelMin;
        private int m_nBlackLevelMax;
        private int m_nGainMin;
        private int m_nGainMax;
        private byte m_nBrightness;
        private byte m_nContrast;
        private System.Threading.Thread m_CaptureThread;
        private object m_CaptureThreadObject;
        private System.Threading.Thread m_SnapEventThread;
        private object m_SnapThreadObject;
        /// <summary>
        /// OnDisplayBuffer holds this lock while it forwards a display frame; if the lock cannot be
        /// taken within 300 ms, the frame is released without being sent.
        /// </summary>
        private object m_GetLiveImageLock = new object();
        private bool m_bDisplaying;
        private bool m_bCapturing;

        /// <summary>
        /// The initial values here apply only until InitializeSettings overwrites them from the
        /// registry in the constructor.
        /// </summary>
        public string m_sVideoFormatFile = "";
        public CAPTURE_MODE m_CaptureMode = CAPTURE_MODE.IMMEDIATE;
        public SNAPSHOT_MODE m_SnapshotMode = SNAPSHOT_MODE.IMMEDIATE;
        private SNAP_DATA_TYPE m_CurrentSnapDataType = SNAP_DATA_TYPE.BITMAP;
        public bool m_bRecordingEnabled = true;
        public bool m_bAutoGenerateFilename = true;
        public string m_sRecordingFilename = "TelvaRia.Net.avi";
        private HD_sReport m_sBoardReport;
        private IdeaWriteAVI m_IdeaAVI;
        private BITMAPINFO m_BitmapInfo;
        private BITMAPINFO8 m_BitmapInfo8;
        /// <summary>
        /// Delegate given to the driver for live display. Keeping it in a field keeps it reachable
        /// for as long as this object is, while the driver holds its function pointer.
        /// </summary>
        P_STREAMING_STATUS_CALLBACK m_pfnStatusCallback;
        public bool m_bAutoDetect;
        public bool m_bAutoSwitch;
        private int m_SelectedInput;
        /// <summary>
        /// Saved capture trigger selection: 0 means immediate, 2 means trigger 2 with the
        /// event-enable bit, and any other value is used directly as the trigger index.
        /// </summary>
        private int m_CaptureTriggerSelect;
        /// <summary>
        /// Trigger index and masked capture mode used by the running capture; CaptureThread reads
        /// them when the start event fires.
        /// </summary>
        private int m_CaptureTriggerInUse;
        private CAPTURE_MODE m_CaptureModeInUse;
        private int m_SnapshotTriggerSelect;
        private bool m_bSnapshotTriggerOnce;
        private SNAPSHOT_MODE m_CurrentSnapMode;
        /// <summary>
        /// The driver reports only 16 bits of frame number, and these three fields let
        /// GetCaptureData keep an extended count across wraps. CaptureThread zeroes all three on
        /// each start event.
        /// </summary>
        private uint frameNumberWrapCount;
        private uint lastFrameNumberMod16;
        private uint lastFrameNumber;

        ////////////////////////////////////////////////////////////////////////
        //
        // Registry Settings
        //
        ////////////////////////////////////////////////////////////////////////

        public string GetRegistryString(string sValueName, string sDefault)
        {
            // Registry.GetValue returns null when the key itself is missing and sDefault when only
            // the value is missing, so both cases yield sDefault.
            object oValue = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\TelvaRia.Net\\API_Settings", sValueName, sDefault);
            if (oValue != null)
            {
                return (string)oValue;
            }
            else
            {
                return sDefault;
            }
        }

        public int GetRegistryInt(string sValueName, int nDefault)
        {
            // A stored DWORD value unboxes to int; the default comes back when the value or the
            // key is absent.
            object oValue = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\TelvaRia.Net\\API_Settings", sValueName, nDefault);
            if (oValue != null)
            {
                return (int)oValue;
            }
            else
            {
                return nDefault;
            }
        }


        public void SetRegistryString(string sValueName, string sValue)
        {
            // Registry.SetValue creates the key when needed; InitializeSettings reads these values
            // on the next construction.
            Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\TelvaRia.Net\\API_Settings", sValueName, sValue);
        }

        public void SetRegistryInt(string sValueName, int nValue)
        {
            Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\TelvaRia.Net\\API_Settings", sValueName, nValue);
        }

        /// <summary>
        /// Width and height report the register-set image size. Their setters ignore the value, so
        /// the size changes only through a new format file or Set("ImageRectangleInVideo").
        /// </summary>
        public override int InputVideoWidth
        {
            get
            {
                return m_RSet.lRegisters.lImageWidth;
            }
            set
            {
                /*NO ACTION*/
            }
        }

        public override int InputVideoHeight
        {
            get
            {
                return m_RSet.lRegisters.lImageHeight;
            }
            set
            {
                /*NO ACTION*/
            }
        }

        /// <summary>
        /// The getter returns false whatever the signal; Snapshot checks for a signal through
        /// Get("VideoState") instead.
        /// </summary>
        public override bool IsVideoDetected
        {
            get
            {
                return false;
            }
            set
            {
                /*NO ACTION*/
            }
        }
        /// <summary>
        /// The setter is ignored; the flag changes only through InitializeSettings or the settings
        /// dialog.
        /// </summary>
        public override bool SnapshotTriggerOnce
        {
            get
            {
                return m_bSnapshotTriggerOnce;
            }
            set
            {
                /*NO ACTION*/
            }
        }

        #region Board Settings

        /// <summary>
        /// Loads every persisted setting. Numeric defaults are cast straight into their enums, and
        /// flags stored as integers count as true when nonzero. It runs in the constructor before
        /// any board is claimed, so Open sees the saved format file.
        /// </summary>
        private void InitializeSettings()
        {
            m_sVideoFormatFile = GetRegistryString("VideoFormatFile", "");
            m_bAutoDetect = (GetRegistryInt("AutoDetect", 0) != 0);
            m_bAutoSwitch = (GetRegistryInt("AutoSwitch", 0) != 0);
            m_SelectedInput = GetRegistryInt("SelectedInput", 0);
            m_CaptureMode = (CAPTURE_MODE)GetRegistryInt("CaptureMode", 1);
            m_CaptureTriggerSelect = GetRegistryInt("CaptureTriggerSelect", 0);
            m_SnapshotMode = (SNAPSHOT_MODE)GetRegistryInt("SnapshotMode", 1);
            m_SnapshotTriggerSelect = GetRegistryInt("SnapshotTriggerSelect", 0);
            m_bSnapshotTriggerOnce = (GetRegistryInt("SnapshotTriggerOnce", 0) != 0);
            m_CaptureFormat = (IDEA_TYPE)GetRegistryInt("CaptureFormat", 9);
            m_bRecordingEnabled = (GetRegistryInt("RecordingEnabled", 0) != 0);
            m_sRecordingFilename = GetRegistryString("RecordingFilename", "TelvaRia.Net.avi");
        }

        /// <summary>
        /// Writes back the same names InitializeSettings reads, with flags stored as 1 or 0;
        /// OnSettingsChanged calls it after applying dialog edits.
        /// </summary>
        private void SaveSettings()
        {
            SetRegistryString("VideoFormatFile", m_sVideoFormatFile);
            SetRegistryInt("AutoDetect", m_bAutoDetect ? 1 : 0);
            SetRegistryInt("AutoSwitch", m_bAutoSwitch ? 1 : 0);
            SetRegistryInt("SelectedInput", m_SelectedInput);
            SetRegistryInt("CaptureMode", (int)m_CaptureMode);
            SetRegistryInt("CaptureTriggerSelect", (int)m_CaptureTriggerSelect);
            SetRegistryInt("SnapshotMode", (int)m_SnapshotMode);
            SetRegistryInt("SnapshotTriggerSelect", (int)m_SnapshotTriggerSelect);
            SetRegistryInt("SnapshotTriggerOnce", m_bSnapshotTriggerOnce ? 1 : 0);
            SetRegistryInt("CaptureFormat", (int)m_CaptureFormat);
            SetRegistryInt("RecordingEnabled", m_bRecordingEnabled ? 1 : 0);
            SetRegistryString("RecordingFilename", m_sRecordingFilename);
        }

        #endregion Board Settings

        /// <summary>
        /// Event handles are created first, so their raw values exist before any stream or snap
        /// setup. QueryBoards fills m_sBoardReport, which Open indexes with m_nDevice. No board is
        /// claimed here.
        /// </summary>
        public IdeaDevice_API(int nDevice, Form1.IdeaInterfaceCallback OnIdeaInterfaceMessage, System.Windows.Forms.PictureBox VideoWindow, object o)
        {
            // Converts the 1-based device number to an index into the board report, so device 1
            // reads entry 0.
            m_nDevice = nDevice - 1;
            m_nBH = 0;

            SendIdeaMessage = OnIdeaInterfaceMessage;
            m_VideoWindow = VideoWindow;
            // Bound once and stored, so every StartDisplay gives the driver the same delegate
            // instance.
            m_pfnStatusCallback = OnDisplayBuffer;

            CreateBoardEventWaitHandles();
            InitializeSettings();

            UIntPtr uiSize = (UIntPtr)Marshal.SizeOf<IntPtr>();
            // The three folder lookups use board handle 0, since no board is claimed yet. They
            // share one 1024-byte buffer that each call overwrites before its string is copied
            // out.
            IntPtr nDir = Marshal.AllocHGlobal(1024);

            // Get the CHP Directory Path
            IDEA_DEFS.eHP_GetControlValue(0, "FormatFolder", uiSize, nDir);
            m_VideoFormatFolder = Marshal.PtrToStringAnsi(nDir);

            // Get the Common folder
            IDEA_DEFS.eHP_GetControlValue(0, "CommonFolder", uiSize, nDir);
            m_CommonFolder = Marshal.PtrToStringAnsi(nDir);

            // Get the Idea folder
            IDEA_DEFS.eHP_GetControlValue(0, "IdeaFolder", uiSize, nDir);
            m_IdeaFolder = Marshal.PtrToStringAnsi(nDir);

            Marshal.FreeHGlobal(nDir);

            QueryBoards();
        }

        /// <summary>
        /// Unpins the snapshot buffer and closes the event handles. It does not call StopDisplay or
        /// Close, so display teardown and board release are separate steps.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_hSnapData.IsAllocated)
            {
                m_hSnapData.Free();
            }
            CleanUpEventWaitHandles();
        }

        /// <summary>
        /// Claims the board chosen in the constructor, loads the format file, caches capabilities
        /// and sets trigger defaults. It returns false if the board is in use or any step throws;
        /// in the throwing case m_nBH is reset to 0, so Close will not unclaim it.
        /// </summary>
        public override bool Open()
        {
            bool bOpened = false;
            try
            {
                // open board access
                m_nBH = IDEA_DEFS.bhHP_Claim(m_sBoardReport.bra[m_nDevice].wID, 0);

                // Device type and maximum pixel frequency are read from the report before the
                // claim result is checked. GetModeFromDeviceType and
                // GetMaxPixelFrequencyFromDeviceType both key on this field.
                m_nDeviceType = m_sBoardReport.bra[m_nDevice].nType;
                m_nMaxPixelFrequency = GetMaxPixelFrequencyFromDeviceType(m_nDeviceType);

                // Handles of zero or below are failures. The in-use code shows a message and
                // returns false, leaving m_nBH as returned. Every other code throws, so the catch
                // below logs it and clears the handle.
                if (m_nBH <= 0)
                {
                    if ((int)IDEA_ERRORS.HPCLAIM_IN_USE == (int)m_nBH)
                    {
                        System.Windows.Forms.MessageBox.Show("Board already in use!.", "ERROR", System.Windows.Forms.MessageBoxButtons.OK);
                        return false;
                    }
                    else
                    {
                        throw new System.Exception("SDK - bhHP_Claim");
                    }
                }

                // An empty name falls back to the registry copy. If that is also empty or names a
                // missing file, SetVideoFormatFile prompts with a file dialog.
                if (m_sVideoFormatFile == string.Empty || m_sVideoFormatFile == "")
                {
                    m_sVideoFormatFile = GetRegistryString("VideoFormatFile", "");
                }

                // Set video format
                SetVideoFormatFile(m_sVideoFormatFile);

                // cache board capabilities
                QueryBoardCaps(m_nBH);

                // set default trigger settings
                Set("RetriggerDelayTime", (int)25000, (int)1);
                // Filter and retrigger delay are set to 25000 for trigger indices 1 and 2 through
                // the indexed Set, where the third argument becomes SettingWithIndex.lIndex.
                Set("TriggerFilterTime", (int)25000, (int)1);
                Set("RetriggerDelayTime", (int)25000, (int)2);
                Set("TriggerFilterTime", (int)25000, (int)2);

                bOpened = true;
            }
            catch (Exception e)
            {
                // error on board access, might be already in use
                m_nBH = 0; // in case bhHP_Claim fails
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
            return bOpened;
        }

        /// <summary>
        /// Frees the image buffers before releasing the claim, since eHD_DeallocateAll takes the
        /// board handle. Each step is skipped once its handle is cleared, so a second Close
        /// releases nothing again.
        /// </summary>
        public override bool Close()
        {
            try
            {
                // deallocate the image buffers
                if (m_hImageHandle != IntPtr.Zero)
                {
                    // The image handle is cleared even when deallocation reports an error; the
                    // error is only logged.
                    UInt16 nError = IDEA_DEFS.eHD_DeallocateAll(m_nBH);
                    m_hImageHandle = IntPtr.Zero;
                    if (nError != 0)
                    {
                        Logger.TheInstance.OutputString("SDK - eHD_DeallocateAll", null, false);
                    }
                }

                // release the board access
                if (m_nBH > 0)
                {
                    IDEA_DEFS.HP_UnClaim(m_nBH);
                    m_nBH = 0;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads a register set from a CHP file into m_RSet, resets capture and ROI sizes to its
        /// image size, and allocates a new image handle with it. A missing or empty name opens a
        /// file dialog first. The chosen name is saved to the registry before loading, even when it
        /// is the empty name from a cancelled dialog.
        /// </summary>
        public override bool SetVideoFormatFile(string strCHPFile)
        {
            try
            {
                IntPtr pRSet = IntPtr.Zero;

                if (strCHPFile == string.Empty || strCHPFile == "" || !System.IO.File.Exists(strCHPFile))
                {
                    string CHPFile;
                    ChooseVideoFormatFile(out CHPFile);
                    strCHPFile = CHPFile;
                }

                SetRegistryString("VideoFormatFile", strCHPFile);
                m_sVideoFormatFile = strCHPFile;

                //read the impact CHP file in the host.
                if (m_hImageHandle != IntPtr.Zero)
                {
                    // The old image buffers are released before new ones are allocated; the
                    // ihHD_Allocate result below replaces m_hImageHandle.
                    IDEA_DEFS.eHD_DeallocateAll(m_nBH);
                }

                pRSet = Marshal.AllocHGlobal((nint)Marshal.SizeOf(typeof(RSET)));
                // If the read fails, the previous m_RSet is copied into the buffer instead, so
                // allocation goes ahead with the last loaded register set and its sizes.
                if (IDEA_DEFS.eHP_RSET_FRead(m_nBH, strCHPFile, pRSet, false) == 0)
                {
                    m_RSet = (RSET)Marshal.PtrToStructure(pRSet, typeof(RSET));
                }
                else
                {
                    Marshal.StructureToPtr(m_RSet, pRSet, false);
                }

                // All six capture and ROI sizes restart at the full image size each time a format
                // file loads; for example, a 1024 by 768 image sets each width to 1024 and each
                // height to 768.
                m_CaptureWidth = m_RSet.lRegisters.lImageWidth;
                m_CaptureHeight = m_RSet.lRegisters.lImageHeight;
                m_ROILiveCaptureWidth = m_CaptureWidth;
                m_ROILiveCaptureHeight = m_CaptureHeight;
                m_ROISnapWidth = m_CaptureWidth;
                m_ROISnapHeight = m_CaptureHeight;

                m_hImageHandle = IDEA_DEFS.ihHD_Allocate(m_nBH, 0, pRSet);
                UInt16 nError = IDEA_DEFS.eHD_RSET_Set(m_hImageHandle, pRSet, 0x2);
                Marshal.FreeHGlobal(pRSet);
                // True only when eHD_RSET_Set returns 0.
                return (nError == 0) ? true : false;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
        }

        /// <summary>
        /// Starts streamed capture into sCaptureFileName. It resolves which trigger and mode to
        /// use, prepares the AVI file and stream, starts the capture thread, and then programs
        /// trigger polarity and stream mode. It returns once the stream mode is set; frames arrive
        /// later through CaptureThread.
        /// </summary>
        public override bool StartCapture(string sCaptureFileName, CAPTURE_MODE CaptureMode)
        {
            UInt16 nError = 0;

            const int EVENT_ENABLE_MASK = 0x10;
            const int STREAM_MODE_NO_SKIP = 1;
            const int STREAM_MODE_TRIGGERED = 6;

            const int POLARITY_LOW = 0;
            const int POLARITY_HIGH = 1;

            const int TRIGGER_SELECT_IMMEDIATE = 0;
            const int TRIGGER_SELECT_TRIGGER_2 = 2;

            int nTriggerSelect = 0;
            // When the caller's mode carries the TRIGGER2 flag and is not plain IMMEDIATE, the
            // else branch below picks trigger index 2. The flag itself is stripped afterwards by
            // TRIGGER_MODE_MASK.
            bool bTriggerEnabled = (CaptureMode & CAPTURE_MODE.TRIGGER2) == CAPTURE_MODE.TRIGGER2;
            try
            {
                // set up capture mode
                if (CaptureMode == CAPTURE_MODE.IMMEDIATE)
                {
                    // IMMEDIATE from the caller defers to the saved selection. Selection 0 keeps
                    // immediate capture, 2 uses the saved mode on trigger 2, and any other value,
                    // such as 1, uses the saved mode on that trigger index.
                    nTriggerSelect = m_CaptureTriggerSelect;
                    switch (nTriggerSelect)
                    {
                        case TRIGGER_SELECT_IMMEDIATE: // IMMEDIATE
                            CaptureMode = CAPTURE_MODE.IMMEDIATE;   // do immediate snap
                            break;

                        case TRIGGER_SELECT_TRIGGER_2: // COMBO trigger 1 and 2
                            bTriggerEnabled = true;
                            CaptureMode = m_CaptureMode;    // Use default snap mode
                            break;

                        default:    // default trigger is 1
                            CaptureMode = m_CaptureMode;    // Use default snap mode
                            break;
                    }
                }
                else if (bTriggerEnabled)
                {
                    nTriggerSelect = TRIGGER_SELECT_TRIGGER_2;
                }

                // Stored for CaptureThread, which re-programs polarity on the start event for the
                // run-while-level modes.
                m_CaptureTriggerInUse = nTriggerSelect;
                CaptureMode &= CAPTURE_MODE.TRIGGER_MODE_MASK;
                m_CaptureModeInUse = CaptureMode;
                // The AVI file and the stream setup come before the thread and stream mode start,
                // so no buffer arrives before they are ready; if they fail, no thread is started.
                if (!PrepareCapture(sCaptureFileName))
                {
                    // No thread has been started at this point, so closing the recording file here
                    // is the only cleanup a failed preparation gets.
                    m_IdeaAVI.CloseRecordingFile();
                    return false;
                }
                // Set before the thread starts, because the thread's loop runs only while this
                // flag is true; the thread clears it itself on the stop event.
                m_bCapturing = true;
                CreateCaptureThread();

                // Update Trigger Polarity and Mode
                int nPolarity = 0;
                int nMode = STREAM_MODE_NO_SKIP;
                // Edge and level modes map to the triggered stream mode with low or high polarity.
                // IMMEDIATE keeps the no-skip mode and polarity 0. Any other mode returns false.
                switch (CaptureMode)
                {
                    case CAPTURE_MODE.TRIGGER_ON_FALLING_EDGE:
                    case CAPTURE_MODE.TRIGGER_RUN_WHILE_LOW:
                        nPolarity = POLARITY_LOW;
                        nMode = STREAM_MODE_TRIGGERED;
                        break;

                    case CAPTURE_MODE.TRIGGER_ON_RISING_EDGE:
                    case CAPTURE_MODE.TRIGGER_RUN_WHILE_HIGH:
                        nPolarity = POLARITY_HIGH;
                        nMode = STREAM_MODE_TRIGGERED;
                        break;

                    case CAPTURE_MODE.IMMEDIATE:
                        break;

                    default:
                        return false;
                }

                // The trigger event is disabled before the polarity is changed. For trigger 2 the
                // event-enable bit is added, so a rising-edge capture on trigger 2 sends mode 6 |
                // 0x10 = 0x16, while trigger 1 sends plain 6.
                if (CaptureMode != CAPTURE_MODE.IMMEDIATE)
                {
                    DisableTrigger();
                    // set the selected trigger event polarity for triggered capture
                    Set("TriggerPolarity", nPolarity, nTriggerSelect);
                    if (nTriggerSelect == TRIGGER_SELECT_TRIGGER_2)
                    {
                        nMode |= EVENT_ENABLE_MASK;
                    }
                }

                nError = IDEA_DEFS.eHD_LiveStreamMode(m_hImageHandle, nMode);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
            return (nError == 0) ? true : false;
        }

        /// <summary>
        /// Only asks the board to end streaming and does not wait. The board's stop event then
        /// makes CaptureThread clear m_bCapturing, close the stream and close the AVI file.
        /// </summary>
        public override bool StopCapture()
        {
            try
            {
                if (m_bCapturing == true)
                {
                    IDEA_DEFS.eHD_LiveStreamMode(m_hImageHandle, 3);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts on-screen live display into m_VideoWindow and registers OnDisplayBuffer for
        /// per-buffer delivery. The register-set copy and the parameter block are freed at the end.
        /// m_pLiveDisplayInfo stays allocated until StopDisplay passes it to eHD_LiveDisplayClose.
        /// </summary>
        public override bool StartDisplay()
        {
            UInt16 nError = 0;

            try
            {
                LDParameters LDParam;
                LDParam = new LDParameters();
                LDParam.hWnd = m_VideoWindow.Handle;
                LDParam.bh = (IntPtr)m_nBH;
                LDParam.ih = m_hImageHandle;
                LDParam.bDecimation = false;
                LDParam.bScaleLiveVideo = true;

                IntPtr pRSet = Marshal.AllocHGlobal((nint)Marshal.SizeOf(typeof(RSET)));
                Marshal.StructureToPtr(m_RSet, pRSet, false);
                LDParam.prset = pRSet;
                LDParam.ColorKey = (uint)0x00837183;
                // FramesToDecimate goes to the display unchanged, just as PrepareCapture gives it
                // to the stream and GetFrameRate divides by it.
                LDParam.nDecimateFrames = FramesToDecimate;
                LDParam.bForceDisplayUpdate = true;
                LDParam.nRenderer = 4;

                IntPtr pLDParam = Marshal.AllocHGlobal((nint)Marshal.SizeOf(typeof(LDParameters)));
                Marshal.StructureToPtr(LDParam, pLDParam, false);
                IDEA_DEFS.LDStartLiveDisplay(pLDParam);

                // The driver hands each display buffer to m_pfnStatusCallback (OnDisplayBuffer).
                LIVEDISPLAY_INFO LDInfo = new LIVEDISPLAY_INFO();
                LDInfo.dwSize = (uint)Marshal.SizeOf<LIVEDISPLAY_INFO>();
                LDInfo.nDataType = (int)CaptureFormat;
                LDInfo.nBottom = m_ROILiveCaptureHeight;
                LDInfo.nRight = m_ROILiveCaptureWidth;
                LDInfo.pfnStatusCallback = m_pfnStatusCallback;
                m_pLiveDisplayInfo = Marshal.AllocHGlobal(Marshal.SizeOf<LIVEDISPLAY_INFO>());
                Marshal.StructureToPtr(LDInfo, m_pLiveDisplayInfo, false);
                nError = IDEA_DEFS.eHD_LiveDisplayInit(m_hImageHandle, m_pLiveDisplayInfo);
                // The two error codes are OR-ed, so StartDisplay returns false if either call
                // fails. m_bDisplaying is still set, so StopDisplay will tear the display down.
                nError |= IDEA_DEFS.eHD_LiveDisplayMode(m_hImageHandle, (int)IDEA_DEFS.LiveDisplayParams.Activate);
                m_bDisplaying = true;
                Marshal.FreeHGlobal(pRSet);
                Marshal.FreeHGlobal(pLDParam);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
            return (nError == 0) ? true : false;
        }

        /// <summary>
        /// Tears down in reverse order of StartDisplay: window display first, then deactivate, then
        /// close with the same info block, then free that block. The m_bDisplaying guard makes a
        /// second call do nothing.
        /// </summary>
        public override bool StopDisplay()
        {
            try
            {
                if (m_bDisplaying == true)
                {
                    IDEA_DEFS.LDStopLiveDisplay(m_VideoWindow.Handle);
                    IDEA_DEFS.eHD_LiveDisplayMode(m_hImageHandle, (int)IDEA_DEFS.LiveDisplayParams.Deactivate);
                    IDEA_DEFS.eHD_LiveDisplayClose(m_hImageHandle, m_pLiveDisplayInfo);
                    Marshal.FreeHGlobal(m_pLiveDisplayInfo);
                    m_bDisplaying = false;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes one still image. An immediate snap fills a pinned buffer during the call and
        /// returns a Bitmap, or the aligned buffer pointer for other data types. A triggered snap
        /// returns null at once, and SnapEventThread later delivers the Bitmap as a SNAPSHOT_IMAGE
        /// message. Returns the boxed SNAPSHOT_ERROR value when no signal appears within about a
        /// second, and null on SDK errors, exceptions or cancellation.
        /// </summary>
        public override object Snapshot(SNAPSHOT_MODE SnapMode, SNAP_DATA_TYPE SnapDataType)
        {
            try
            {
                // A second call while a triggered snap waits cancels it and returns null: with the
                // flag cleared the snap thread drops the image, and the forced trigger ends the
                // snap the driver holds.
                if (m_bSnapPending == true)
                {
                    m_bSnapPending = false;
                    ForceTrigger();
                    return null;
                }
                else if (SnapMode == SNAPSHOT_MODE.CANCEL)
                {
                    // CANCEL with nothing pending has nothing to stop, so it only returns null.
                    return null;
                }

                // snap not pending, check for wait for trigger
                m_CurrentSnapMode = SnapMode;
                // The mode is recorded before the mask below strips its flag bits.
                m_CurrentSnapDataType = SnapDataType;
                int nTrigSelect = 0;

                // keep only the trigger mode bits
                SnapMode &= SNAPSHOT_MODE.TRIGGER_MODE_MASK;

                // Mirrors the capture selection: 0 stays immediate, 2 uses the saved mode plus
                // TRIGGER2 on index 2, and any other value uses the saved mode on index 1. A
                // non-immediate mode from the caller keeps nTrigSelect at 0.
                if (SnapMode == SNAPSHOT_MODE.IMMEDIATE)
                {
                    if (m_SnapshotTriggerSelect == 0) // IMMEDIATE
                    {
                        SnapMode = SNAPSHOT_MODE.IMMEDIATE;     // do immediate snap
                    }
                    else if (m_SnapshotTriggerSelect == 2) // COMBO SNAP (Trigger1 OR Trigger2)
                    {
                        SnapMode = m_SnapshotMode | SNAPSHOT_MODE.TRIGGER2;    // Use default snap mode
                        nTrigSelect = 2;
                    }
                    else // default trigger 1
                    {
                        SnapMode = m_SnapshotMode;    // Use default snap mode
                        nTrigSelect = 1;
                    }
                }

                // The rising-edge bit sets nTrigType below; all other triggered modes send 0.
                bool bTriggerRising = (SnapMode & SNAPSHOT_MODE.TRIGGER_ON_RISING_EDGE) == SNAPSHOT_MODE.TRIGGER_ON_RISING_EDGE;

                // Give video system some time to set new settings before grabbing first snap.
                int Delay = 0;

                // Wait until video input signal detected,
                // up until 1s, at which point fail
                for (Delay = 10; Delay != 0; Delay--)
                {
                    // Polls sync detection up to 10 times, 100 ms apart. Delay counts down from
                    // 10. A break leaves it nonzero, while ten misses run it down to 0, which the
                    // check below turns into SNAPSHOT_ERROR.
                    int nValue = 0;
                    Get("VideoState", out nValue);
                    if (nValue != 0)
                    {
                        break;                               // signal detected, ready to go
                    }
                    Thread.Sleep((int)100);     // wait 100ms and check again.
                }

                if (Delay == 0)
                {
                    return MESSAGE_FROM_IDEA_INTERFACE.SNAPSHOT_ERROR;
                }

                uint uiSnapCReq = (uint)Marshal.SizeOf<SNAP_CONTROL>();
                m_SnapControl.stSize = uiSnapCReq;
                // The snap format follows the capture format; the decimation fields and hLUT are
                // all passed as 0.
                m_SnapControl.wFormat = GetSnapFormatFromCaptureFormat(m_CaptureFormat);
                m_SnapControl.nDecimateXOrDestWidth = 0;
                m_SnapControl.nDecimateYOrDestHeight = 0;
                m_SnapControl.hLUT = 0;
                m_SnapControl.nTrigger = nTrigSelect;

                if (SnapMode == SNAPSHOT_MODE.IMMEDIATE)
                {
                    // An immediate snap has no completion event and finishes inside
                    // eHD_SnapToBuffer. A triggered snap gives the driver m_hSnapEvent, which
                    // SnapEventThread waits on.
                    m_SnapControl.hCompleteEvent = IntPtr.Zero;
                    m_SnapControl.nTrigType = 0;
                }
                else
                {
                    m_SnapControl.hCompleteEvent = m_hSnapEvent;
                    m_SnapControl.nTrigType = bTriggerRising ? 1 : 0;
                }

                m_SnapControl.eRetCode = 0;

                // The area of interest uses the ROI snap size, while the buffer below is sized
                // from the full capture size; SetVideoFormatFile sets the two equal.
                Rectangle Rectan = new Rectangle(0, 0, ROISnapWidth, ROISnapHeight);

                IntPtr pRect = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf<Rectangle>());
                Marshal.StructureToPtr<Rectangle>(Rectan, pRect, false);
                m_SnapControl.pAOIRect = pRect;

                //free previously allocated data
                if (m_hSnapData.IsAllocated == true)
                {
                    // The previous buffer is unpinned only now, so the pointer from the last
                    // Snapshot stays usable until this call.
                    m_hSnapData.Free();
                }

                // Allocate the buffer - allocating extra for alignment
                // NOTE:  buffers MUST begin on a 16-byte boundary for the hp to access them.
                int nBytesPerPixel = GetBytesPerPixel(m_CaptureFormat);
                // The size is bytes per pixel times width times height, plus 16 spare bytes for
                // alignment. For example, 640 by 480 at 4 bytes gives 1228800 + 16 = 1228816.
                Byte[] byImage = new Byte[((nBytesPerPixel * m_CaptureWidth * m_CaptureHeight) + 16)];

                // - Pin it and get pointer to first pixel
                m_hSnapData = GCHandle.Alloc(byImage, GCHandleType.Pinned);

                // get a properly alligned pointer
                IntPtr addr = new IntPtr();
                addr = m_hSnapData.AddrOfPinnedObject();

                // Moves to the next 16-byte boundary strictly above addr. For example, 0x1008
                // becomes 0x1018 / 16 * 16 = 0x1010, and an aligned 0x1010 becomes 0x1020. The
                // start never moves more than 16 bytes, which the spare bytes cover.
                m_SnapControl.pRecvBuf = (IntPtr)((((long)addr) + 16) / 16 * 16);

                IntPtr pFilld = Marshal.AllocHGlobal(Marshal.SizeOf<SNAP_CONTROL>());
                Marshal.StructureToPtr<SNAP_CONTROL>(m_SnapControl, pFilld, false);
                // The pending flag is set and the snap thread started before eHD_SnapToBuffer, so
                // the thread is already waiting when the completion event fires.
                if (SnapMode != SNAPSHOT_MODE.IMMEDIATE)
                {
                    m_bSnapPending = true;
                    CreateSnapEventThread();
                }

                // The SNAP_CONTROL copy and the rectangle are freed right after the call; pRecvBuf
                // points into the pinned array and stays valid.
                UInt16 eError = IDEA_DEFS.eHD_SnapToBuffer(m_hImageHandle, pFilld);
                Marshal.FreeHGlobal(pRect);
                Marshal.FreeHGlobal(pFilld);

                if (eError == 0)
                {
                    // A successful triggered snap returns null here; its image comes through the
                    // snap thread.
                    if (SnapMode != SNAPSHOT_MODE.IMMEDIATE)
                    {
                        return null;
                    }
                    Bitmap SnapshotBitmap = null;

                    if (SnapDataType == SNAP_DATA_TYPE.BITMAP)
                    {
                        SnapshotBitmap = CreateBitmapFromBuffer(ROISnapWidth, ROISnapHeight, nBytesPerPixel, m_SnapControl.pRecvBuf);
                    }

                    // Requests other than BITMAP get the raw aligned pointer, which is valid until
                    // the next Snapshot or Dispose frees the pinned array.
                    if (SnapDataType == SNAP_DATA_TYPE.BITMAP)
                    {
                        return SnapshotBitmap;
                    }
                    else
                    {
                        return m_SnapControl.pRecvBuf;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return null;
            }
        }

        /// <summary>
        /// Opens the settings dialog modally with a copy of the current settings. OnSettingsChanged
        /// is passed as its callback to apply edits.
        /// </summary>
        public override void ShowConfigDialog(IntPtr formHandle)
        {
            IdeaApiSettings Settings;
            Settings = new IdeaApiSettings();
            Settings.sVideoFormatFile = m_sVideoFormatFile;
            Settings.bAutoDetect = m_bAutoDetect;
            Settings.bAutoSwitch = m_bAutoSwitch;
            Settings.SelectedInput = m_SelectedInput;
            Settings.CaptureMode = m_CaptureMode;
            Settings.CaptureTriggerSelect = m_CaptureTriggerSelect;
            Settings.SnapshotMode = m_SnapshotMode;
            Settings.SnapshotTriggerSelect = m_SnapshotTriggerSelect;
            Settings.bSnapshotTriggerOnce = m_bSnapshotTriggerOnce;
            Settings.CaptureFormat = m_CaptureFormat;
            Settings.bRecordingEnabled = m_bRecordingEnabled;
            Settings.sRecordingFilename = m_sRecordingFilename;

            SettingsChangedCallback SettingsCallback = OnSettingsChanged;
            IdeaInterface_API_Settings Config = new IdeaInterface_API_Settings(m_VideoFormatFolder, Settings, SettingsCallback);
            Config.ShowDialog();
        }

        /// <summary>
        /// Applies edited settings. A changed format file is loaded at once through
        /// SetVideoFormatFile, and the other values are stored. Everything is then saved to the
        /// registry, and the host gets SETTINGS_CHANGED with the new settings.
        /// </summary>
        public void OnSettingsChanged(IdeaApiSettings Settings)
        {
            if (m_sVideoFormatFile != Settings.sVideoFormatFile)
            {
                SetVideoFormatFile(Settings.sVideoFormatFile);
            }

            m_bAutoDetect = Settings.bAutoDetect;
            m_bAutoSwitch = Settings.bAutoSwitch;
            m_SelectedInput = Settings.SelectedInput;
            m_CaptureMode = Settings.CaptureMode;
            m_CaptureTriggerSelect = Settings.CaptureTriggerSelect;
            m_SnapshotMode = Settings.SnapshotMode;
            m_SnapshotTriggerSelect = Settings.SnapshotTriggerSelect;
            m_bSnapshotTriggerOnce = Settings.bSnapshotTriggerOnce;
            m_CaptureFormat = Settings.CaptureFormat;
            m_bRecordingEnabled = Settings.bRecordingEnabled;
            m_sRecordingFilename = Settings.sRecordingFilename;

            SaveSettings();

            SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.SETTINGS_CHANGED, Settings);
        }

        /// <summary>
        /// Writes 1 to the ForceTrigger control through the generic Set; Snapshot uses it to end a
        /// pending triggered snap.
        /// </summary>
        public override void ForceTrigger()
        {
            Set("ForceTrigger", 1);
        }

        /// <summary>
        /// Reads an integer property. In TV mode Brightness and Contrast come from the driver;
        /// otherwise they are computed from the cached register set against the mode-list range.
        /// VideoState reads sync detection, and any other name goes to GetControl with nParameter1
        /// as the index. Returns 0, or -1 with Value 0 when an exception is caught.
        /// </summary>
        public override int Get(string sPropertyName, out int Value, int nParameter1 = 0)
        {
            int nValue = 0;
            int nError = 0;

            try
            {
                // Return NTSC/PAL numbers for Brightness/Contrast if video mode is TV
                if (sPropertyName.Equals("Brightness"))
                {
                    if (IsTVMode())
                    {
                        nValue = GetControl(sPropertyName);
                    }
                    else
                    {
                        IntPtr pModeListResult = IntPtr.Zero;
                        pModeListResult = IDEA_DEFS.pHD_ModeList();
                        if (pModeListResult == IntPtr.Zero)
                        {
                            throw new System.Exception("SDK - pHD_ModeList()");
                        }
                        HD_MODELIST stModeListPtr = Marshal.PtrToStructure<HD_MODELIST>(pModeListResult);
                        HD_MODE[] stModeList;
                        stModeList = stModeListPtr.hm;

                        // The mode-list entry is chosen by device type. Set("Brightness") uses the
                        // black-level range cached here, so until this branch has run, Set sees 0
                        // for both ends.
                        m_nBlackLevelMin = (int)stModeList[GetModeFromDeviceType((ushort)m_nDeviceType)].lBLevelMin;

                        m_nBlackLevelMax = (int)stModeList[GetModeFromDeviceType((ushort)m_nDeviceType)].lBLevelMax;
                        // The range is split into 100 steps. With a range of 0 to 1000 the step is
                        // 10, and a black level of 350 reads as 35. The result is cast to byte.
                        int Step = (m_nBlackLevelMax - m_nBlackLevelMin) / 100;

                        int CurrentRegValue = m_RSet.lRegisters.lBlackLevel;
                        nValue = (byte)(Math.Abs(m_nBlackLevelMin - CurrentRegValue) / Step);
                    }
                }
                else if (sPropertyName.Equals("Contrast"))
                {
                    if (IsTVMode())
                    {
                        nValue = GetControl(sPropertyName);
                    }
                    else
                    {
                        IntPtr pModeListResult = IntPtr.Zero;
                        pModeListResult = IDEA_DEFS.pHD_ModeList();
                        if (pModeListResult == IntPtr.Zero)
                        {
                            throw new System.Exception("SDK - pHD_ModeList()");
                        }
                        HD_MODELIST stModeListPtr = Marshal.PtrToStructure<HD_MODELIST>(pModeListResult);
                        HD_MODE[] stModeList;
                        stModeList = stModeListPtr.hm;

                        // Contrast runs the other way, so the highest gain reads as 0. With a gain
                        // range of 1000 to 2000 the step is 10, and a gain of 1700 reads as |2000
                        // − 1700| / 10 = 30.
                        m_nGainMin = (int)stModeList[GetModeFromDeviceType((ushort)m_nDeviceType)].lVideo_mVMin;
                        m_nGainMax = (int)stModeList[GetModeFromDeviceType((ushort)m_nDeviceType)].lVideo_mVMax;
                        int Step = (m_nGainMax - m_nGainMin) / 100;

                        int CurrentRegValue = m_RSet.lRegisters.lGain;
                        nValue = Math.Abs(m_nGainMax - CurrentRegValue) / Step;
                    }
                }
                else if (sPropertyName.Equals("VideoState"))
                {
                    // Nonzero means sync was detected; Snapshot polls this before every snap.
                    nValue = IDEA_DEFS.bHP_CSyncDetect(m_nBH);
                }
                else
                {
                    nValue = GetControl(sPropertyName, nParameter1);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                nValue = 0;
                nError = -1;
            }

            Value = nValue;
            return nError;
        }

        /// <summary>
        /// Reads through a 1024-byte ANSI buffer and always returns 0.
        /// </summary>
        public override int Get(string sPropertyName, out string sValue)
        {
            return GetControl(sPropertyName, out sValue);
        }

        /// <summary>
        /// Fills oData by property name. Settings and ImageRectangleInVideo are built from cached
        /// fields, and CurrentSignalInfo asks the driver. Any other name treats oData as a template
        /// whose runtime type sets both the marshalled size and the type read back. On an
        /// exception, including a null oData in that last branch, oData becomes null and -1 is
        /// returned.
        /// </summary>
        public override int Get(string sPropertyName, ref object oData)
        {
            int nError = 0;
            try
            {
                if (sPropertyName.Equals("Settings"))
                {
                    // Only the listed fields are copied; the two trigger selections and the
                    // snapshot-once flag are not.
                    IdeaApiSettings temp = new IdeaApiSettings();
                    temp.sVideoFormatFile = m_sVideoFormatFile;
                    temp.bAutoDetect = m_bAutoDetect;
                    temp.bAutoSwitch = m_bAutoSwitch;
                    temp.SelectedInput = m_SelectedInput;
                    temp.CaptureMode = m_CaptureMode;
                    temp.SnapshotMode = m_SnapshotMode;
                    temp.CaptureFormat = m_CaptureFormat;
                    temp.bRecordingEnabled = m_bRecordingEnabled;
                    temp.sRecordingFilename = m_sRecordingFilename;
                    oData = temp;
                }
                else if (sPropertyName.Equals("CurrentSignalInfo"))
                {
                    SIGNAL_INFO sigInfo = new SIGNAL_INFO();
                    // initialize the input structure
                    int nInfoSize = Marshal.SizeOf<SIGNAL_INFO>();
                    // The driver receives the structure size in dwInfoSize as well as in the
                    // call's size argument.
                    sigInfo.dwInfoSize = (uint)nInfoSize;

                    IntPtr pSigInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(nInfoSize);
                    Marshal.StructureToPtr<SIGNAL_INFO>(sigInfo, pSigInfo, true);

                    IDEA_DEFS.eHP_GetControlValue(m_nBH, sPropertyName, (UIntPtr)nInfoSize, pSigInfo);
                    sigInfo = Marshal.PtrToStructure<SIGNAL_INFO>(pSigInfo);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pSigInfo);
                    oData = sigInfo;
                }
                else if (sPropertyName.Equals("ImageRectangleInVideo"))
                {
                    int x, y, width, height;

                    // Capture AOI depends on input signal
                    x = (int)m_RSet.lRegisters.lHorizontalBackSync;
                    y = (int)m_RSet.lRegisters.lVerticalBackPorch;
                    width = (int)m_RSet.lRegisters.lImageWidth;
                    height = (int)m_RSet.lRegisters.lImageHeight;

                    Rectangle VideoParamRect = new Rectangle(x, y, width, height);
                    oData = VideoParamRect;
                }
                else
                {
                    int nSize = Marshal.SizeOf(oData.GetType());
                    IntPtr pData = Marshal.AllocHGlobal(nSize);
                    Marshal.StructureToPtr(oData, pData, true);
                    IDEA_DEFS.eHP_GetControlValue(m_nBH, sPropertyName, (UIntPtr)nSize, pData);
                    oData = Marshal.PtrToStructure(pData, oData.GetType());
                    Marshal.FreeHGlobal(pData);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                oData = null;
                nError = -1;
            }
            return nError;
        }

        /// <summary>
        /// Writes an integer property. SnapshotTriggerSelect changes only the field Snapshot reads.
        /// Brightness and Contrast update the cached register set by reversing Get's formulas and
        /// also send the byte value to the control. Other names go to SetControl, which logs its
        /// own failures, so -1 comes back only when an exception reaches this catch.
        /// </summary>
        public override int Set(string sPropertyName, int nValue, int nParameter1 = 0)
        {
            int Error = 0;

            try
            {
                if (sPropertyName.Equals("SnapshotTriggerSelect"))
                {
                    m_SnapshotTriggerSelect = nValue;
                }
                else if (sPropertyName.Equals("Brightness"))
                {
                    // Uses the range Get("Brightness") cached. With 0 to 1000 and a value of 35,
                    // the black level becomes 0 + 35 × 10 = 350. The value is cast to byte first,
                    // so 300 becomes 44.
                    int Step = (m_nBlackLevelMax - m_nBlackLevelMin) / 100;

                    m_nBrightness = (byte)nValue;
                    m_RSet.lRegisters.lBlackLevel = m_nBlackLevelMin + (int)((int)m_nBrightness * Step);
                    SetControl(sPropertyName, (int)(byte)nValue);
                }
                else if (sPropertyName.Equals("Contrast"))
                {
                    // Reverses the contrast read. With 1000 to 2000 and a value of 30, the gain
                    // becomes 2000 − 30 × 10 = 1700, which Get turns back into 30.
                    int Step = (m_nGainMax - m_nGainMin) / 100;

                    m_nContrast = (byte)nValue;
                    m_RSet.lRegisters.lGain = m_nGainMax - (int)((int)m_nContrast * Step);
                    SetControl(sPropertyName, (int)(byte)nValue);
                }
                else
                {
                    SetControl(sPropertyName, nValue, nParameter1);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return -1;
            }

            return Error;
        }

        public override int Set(string sPropertyName, string sValue)
        {
            return SetControl(sPropertyName, sValue);
        }

        /// <summary>
        /// Writes a structured property; null data returns -1 before anything changes. Settings
        /// only copies fields: nothing is saved to the registry and no format file is loaded.
        /// ImageRectangleInVideo rewrites four registers and pushes the whole register set to the
        /// image handle. Other names marshal oData at its own size to the board.
        /// </summary>
        public override int Set(string sPropertyName, object oData)
        {
            int nError = 0;

            if (oData == null)
            {
                return -1;
            }

            try
            {
                if (sPropertyName.Equals("Settings"))
                {
                    IdeaApiSettings Settings = (IdeaApiSettings)oData;
                    m_sVideoFormatFile = Settings.sVideoFormatFile;
                    m_bAutoDetect = Settings.bAutoDetect;
                    m_bAutoSwitch = Settings.bAutoSwitch;
                    m_SelectedInput = Settings.SelectedInput;
                    m_CaptureMode = Settings.CaptureMode;
                    m_SnapshotMode = Settings.SnapshotMode;
                    m_CaptureFormat = Settings.CaptureFormat;
                    m_bRecordingEnabled = Settings.bRecordingEnabled;
                    m_sRecordingFilename = Settings.sRecordingFilename;
                }
                else if (sPropertyName.Equals("ImageRectangleInVideo"))
                {
                    Rectangle Rectan = (Rectangle)oData;
                    m_RSet.lRegisters.lHorizontalBackSync = Rectan.X;
                    m_RSet.lRegisters.lVerticalBackPorch = Rectan.Y;
                    m_RSet.lRegisters.lImageWidth = Rectan.Width;
                    m_RSet.lRegisters.lImageHeight = Rectan.Height;

                    IntPtr pRSet = Marshal.AllocHGlobal(Marshal.SizeOf<RSET>(m_RSet));
                    Marshal.StructureToPtr<RSET>(m_RSet, pRSet, true);

                    IDEA_DEFS.eHD_RSET_Set(m_hImageHandle, pRSet, 0x2);
                    Marshal.FreeHGlobal(pRSet);
                }
                else
                {
                    int dataSize = Marshal.SizeOf(oData.GetType());
                    IntPtr pData = Marshal.AllocHGlobal(dataSize);
                    Marshal.StructureToPtr(oData, pData, true);
                    IDEA_DEFS.eHP_SetControlValue(m_nBH, sPropertyName, (UIntPtr)dataSize, pData);
                    Marshal.FreeHGlobal(pData);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                nError = -1;
            }
            return nError;
        }

        // Video Controlling Functions

        #region Private_Helper_Functions

        private void ChooseVideoFormatFile(out string sVideoFormat)
        {
            // Opens a modal file dialog in the format folder, filtered to .chp files. A cancelled
            // dialog yields an empty string, which SetVideoFormatFile then stores as the format
            // file.
            string sCHPDirPath = m_VideoFormatFolder;
            // Set the file dialog to filter for graphics files. 
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = sCHPDirPath;
            dlg.RestoreDirectory = true;
            dlg.Title = "Select CHP File";
            dlg.DefaultExt = "chp";
            dlg.Filter = "chp files (*.chp)|*.chp|All files (*.*)|*.*";
            dlg.FilterIndex = 1;

            // Display the open dialog box. 
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                sVideoFormat = dlg.FileName;
            }
            else
            {
                sVideoFormat = "";
            }
        }

        /// <summary>
        /// Returns the stream buffer whose header GetCaptureData stored; HandleCaptureBufferEvent
        /// calls it after passing on each frame.
        /// </summary>
        public void ReleaseStreamImageBuffer()
        {
            try
            {
                IDEA_DEFS.eHD_ReleaseStreamBuffer(m_hImageHandle, m_StreamIntPtrToVidHeader);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }

        /// <summary>
        /// OnDisplayBuffer calls this on both of its paths, so every display buffer goes back to
        /// the driver.
        /// </summary>
        public void ReleaseDisplayImageBuffer()
        {
            try
            {
                IDEA_DEFS.eHD_ReleaseDisplayBuffer(m_hImageHandle, m_DisplayIntPtrToVidHeader);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }

        /// <summary>
        /// Reads the report of installed boards into m_sBoardReport and returns its board count. A
        /// negative result throws; the catch shows a message and returns 0, leaving the report as
        /// it was. A result of 0 shows a message but still copies the report.
        /// </summary>
        private int QueryBoards()
        {
            UInt16 uiSize = 0;
            short nErr = 0;
            short nReportSize = 0;
            try
            {
                // Retrieve the information about all of the MIPs that are in the system
                IntPtr sBoardReport = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf<HD_sReport>());
                nReportSize = (short)Marshal.SizeOf<HD_sReport>();
                nErr = IDEA_DEFS.nHP_Report(uiSize, nReportSize, sBoardReport);

                if (nErr < 0)
                {
                    throw new System.Exception("SDK - n_HPReport");
                }

                if (nErr == 0)
                {
                    Logger.TheInstance.OutputString("SDK - nHP_Report - No Boards found", null, true);
                    System.Windows.Forms.MessageBox.Show("No Lumenvale capture boards found", "ERROR", System.Windows.Forms.MessageBoxButtons.OK);
                }
                m_sBoardReport = Marshal.PtrToStructure<HD_sReport>(sBoardReport);

                Marshal.FreeHGlobal(sBoardReport);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                System.Windows.Forms.MessageBox.Show("No Lumenvale capture boards found", "ERROR", System.Windows.Forms.MessageBoxButtons.OK);
                return 0;
            }

            return m_sBoardReport.nBoardCount;
        }

        /// <summary>
        /// Reads the 32-bit capability word, derives m_bCanDoMono from one bit, then sets the mono
        /// and RGB flags through SetVideoFormatInfoFromCHP. On failure the exception is logged and
        /// the earlier flags stay.
        /// </summary>
        private void QueryBoardCaps(short nBH)
        {
            try
            {
                UIntPtr dwSize = (UIntPtr)Marshal.SizeOf(typeof(int));
                IntPtr pCaps = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)));

                // Get the capabilities of the board
                if (IDEA_DEFS.eHP_GetControlValue(nBH, "BoardCaps", dwSize, pCaps) != 0)
                {
                    Marshal.FreeHGlobal(pCaps);
                    throw new System.Exception("SDK - eHP_GetControlValue(BoardCaps)");
                }

                m_dwCaps = Marshal.PtrToStructure<uint>(pCaps);

                // Update monochrome support based on the board capabilities.
                m_bCanDoMono = ((m_dwCaps & (uint)0x0004_0000) != 0);
                // Must follow the m_bCanDoMono update, because it branches on that flag.
                SetVideoFormatInfoFromCHP();

                Marshal.FreeHGlobal(pCaps);

            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }


        /// <summary>
        /// Sends the HardReset control with a 4-byte buffer. Failures are logged and not reported
        /// to the caller.
        /// </summary>
        public void DoHardReset()
        {
            try
            {
                UIntPtr dwSize = (UIntPtr)Marshal.SizeOf(typeof(uint));
                IntPtr pVal = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
                if (IDEA_DEFS.eHP_SetControlValue(m_nBH, "HardReset", dwSize, pVal) != 0)
                {
                    Marshal.FreeHGlobal(pVal);
                    throw new System.Exception("SDK - eHP_SetControlValue");
                }

                Marshal.FreeHGlobal(pVal);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }

        /// <summary>
        /// A new thread starts for each triggered snap, with this object as its argument.
        /// </summary>
        private void CreateSnapEventThread()
        {
            m_SnapThreadObject = new object();
            m_SnapThreadObject = this;
            m_SnapEventThread = new Thread(new ParameterizedThreadStart(SnapEventThread));
            m_SnapEventThread.Start(m_SnapThreadObject);
        }

        /// <summary>
        /// Waits for the snap completion event in 100 ms slices so it notices when m_bSnapPending
        /// is cleared. If the event fires while the snap is still pending, it clears the flag,
        /// builds a Bitmap from pRecvBuf at the ROI snap size and sends SNAPSHOT_IMAGE. If Snapshot
        /// cancels first, the loop ends without sending anything.
        /// </summary>
        private void SnapEventThread(object o)
        {
            try
            {
                // The event is manual-reset, so it is cleared before waiting and again after use;
                // otherwise a leftover signal would complete the next snap at once.
                m_ewhSnapComplete.Reset();  // ready for new capture
                EventWaitHandle[] hEvents = { m_ewhSnapComplete };
                System.Console.WriteLine("Entering Snap Event Loop");
                while (m_bSnapPending == true)
                {
                    int WaitResult;
                    {
                        WaitHandle[] waitHandles = hEvents;
                        WaitResult = WaitHandle.WaitAny(waitHandles, 100);
                    }
                    switch (WaitResult)
                    {
                        case 0:
                            if (m_bSnapPending == true)
                            {
                                m_bSnapPending = false;
                                hEvents[0].Reset();
                                System.Console.WriteLine("Snap Complete Event");
                                Bitmap SnapshotBitmap = CreateBitmapFromBuffer(ROISnapWidth, ROISnapHeight, GetBytesPerPixel(m_CaptureFormat), m_SnapControl.pRecvBuf);
                                SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.SNAPSHOT_IMAGE, SnapshotBitmap);
                            }
                            break;
                        default:
                            break;
                    }
                }

                System.Console.WriteLine("EXITING SnapEventThread");
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
            }
        }

        /// <summary>
        /// Creates six manual-reset events, all unsignalled, and stores each one's raw handle. The
        /// raw handles go to the live stream setup, the snapshot control and the trigger enable
        /// call.
        /// </summary>
        private void CreateBoardEventWaitHandles()
        {
            try
            {
                // NOTE: the managed code EventWaitHandles are created seperately from the
                //			unmanaged board events because of thread issues.  They are
                //			synched in the worker thread
                m_ewhCaptureStart = new EventWaitHandle(false, EventResetMode.ManualReset);
                m_hStartEvent = m_ewhCaptureStart.SafeWaitHandle.DangerousGetHandle();
                m_ewhCaptureStart.Reset();

                m_ewhCaptureStop = new EventWaitHandle(false, EventResetMode.ManualReset);
                m_hStopEvent = m_ewhCaptureStop.SafeWaitHandle.DangerousGetHandle();
                m_ewhCaptureStop.Reset();

                m_ewhCaptureBuffer = new EventWaitHandle(false, EventResetMode.ManualReset);
                m_hBufferEvent = m_ewhCaptureBuffer.SafeWaitHandle.DangerousGetHandle();
                m_ewhCaptureBuffer.Reset();

                m_ewhCaptureError = new EventWaitHandle(false, EventResetMode.ManualReset);
                m_hErrorEvent = m_ewhCaptureError.SafeWaitHandle.DangerousGetHandle();
                m_ewhCaptureError.Reset();

                m_ewhTrigger = new EventWaitHandle(false, EventResetMode.ManualReset);
                m_hTriggerEvent = m_ewhTrigger.SafeWaitHandle.DangerousGetHandle();
                m_ewhTrigger.Reset();

                m_ewhSnapComplete = new EventWaitHandle(false, EventResetMode.ManualReset);
                m_hSnapEvent = m_ewhSnapComplete.SafeWaitHandle.DangerousGetHandle();
                m_ewhSnapComplete.Reset();
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }

        /// <summary>
        /// Closes each managed event that exists and zeroes all raw handles; the null checks let it
        /// run more than once.
        /// </summary>
        public void CleanUpEventWaitHandles()
        {
            try
            {
                if (m_ewhCaptureStart != null)
                {
                    m_ewhCaptureStart.Close();
                    m_ewhCaptureStart = null;
                }

                if (m_ewhCaptureStop != null)
                {
                    m_ewhCaptureStop.Close();
                    m_ewhCaptureStop = null;
                }

                if (m_ewhCaptureBuffer != null)
                {
                    m_ewhCaptureBuffer.Close();
                    m_ewhCaptureBuffer = null;
                }

                if (m_ewhCaptureError != null)
                {
                    m_ewhCaptureError.Close();
                    m_ewhCaptureError = null;
                }

                if (m_ewhTrigger != null)
                {
                    // The board was given m_hTriggerEvent, so the trigger is disabled there before
                    // that handle is closed.
                    if (m_bTriggerEnabled == true)
                    {
                        DisableTrigger();
                    }
                    m_ewhTrigger.Close();
                    m_ewhTrigger = null;
                }

                if (m_ewhSnapComplete != null)
                {
                    m_ewhSnapComplete.Close();
                    m_ewhSnapComplete = null;
                }

                m_hStartEvent = IntPtr.Zero;
                m_hStopEvent = IntPtr.Zero;
                m_hBufferEvent = IntPtr.Zero;
                m_hErrorEvent = IntPtr.Zero;
                m_hTriggerEvent = IntPtr.Zero;
                m_hSnapEvent = IntPtr.Zero;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }

        /// <summary>
        /// Sets MonoCapture to 1 or 0, sending a copy of the cached register set along with the
        /// value. Returns true when the driver returns 0.
        /// </summary>
        private bool TurnMonoON_OFF(bool bOn)
        {
            try
            {
                UpdateVideoSettingLong Temp;
                Temp = new UpdateVideoSettingLong();
                Temp.lValue = (bOn == true ? 1 : 0);
                Temp.pRSet = Marshal.AllocHGlobal(Marshal.SizeOf<RSET>());
                Marshal.StructureToPtr<RSET>(m_RSet, Temp.pRSet, false);

                UIntPtr dwSize = (UIntPtr)Marshal.SizeOf<UpdateVideoSettingLong>();
                IntPtr pTemp = Marshal.AllocHGlobal(Marshal.SizeOf<UpdateVideoSettingLong>());
                Marshal.StructureToPtr<UpdateVideoSettingLong>(Temp, pTemp, false);
                short eResult = IDEA_DEFS.eHP_SetControlValue(m_nBH, "MonoCapture", dwSize, pTemp);

                Marshal.FreeHGlobal(Temp.pRSet);
                Marshal.FreeHGlobal(pTemp);
                return eResult == 0;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
        }

        /// <summary>
        /// Reads MonoCapture without a register set. Any positive value means on, and an exception
        /// reads as off.
        /// </summary>
        private bool IsMonoCurrentlyON()
        {
            try
            {
                UpdateVideoSettingLong Temp;
                Temp = new UpdateVideoSettingLong();
                Temp.lValue = 0;
                Temp.pRSet = IntPtr.Zero;

                UIntPtr dwSize = (UIntPtr)Marshal.SizeOf<UpdateVideoSettingLong>();
                IntPtr pTemp = Marshal.AllocHGlobal(Marshal.SizeOf<UpdateVideoSettingLong>());
                Marshal.StructureToPtr<UpdateVideoSettingLong>(Temp, pTemp, false);
                IDEA_DEFS.eHP_GetControlValue(m_nBH, "MonoCapture", dwSize, pTemp);
                Temp = Marshal.PtrToStructure<UpdateVideoSettingLong>(pTemp);


                Marshal.FreeHGlobal(pTemp);
                return Temp.lValue > 0;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
        }

        /// <summary>
        /// Opens the AVI file and initialises the live stream on m_hImageHandle. The stream gets
        /// the four capture events and no status callback, so buffers are reported only through
        /// those events. Returns true when eHD_LiveStreamInit returns 0.
        /// </summary>
        public bool PrepareCapture(string sCaptureFileName)
        {
            try
            {
                // Created on the first capture and reused by later ones.
                if (m_IdeaAVI == null)
                {
                    m_IdeaAVI = new IdeaWriteAVI();
                }
                //	Start the recorder if it's enabled
                StartAVIRecording(sCaptureFileName);

                // Set up the video capture event info
                m_LiveStreamInfo.dwSize = (uint)Marshal.SizeOf<LIVESTREAM_INFO>();
                m_LiveStreamInfo.dwNumberOfBuffers = m_dwBufferCount;
                m_LiveStreamInfo.pBufferList = IntPtr.Zero;
                m_LiveStreamInfo.nDataType = (int)CaptureFormat;
                m_LiveStreamInfo.bDIBTarget = true;
                m_LiveStreamInfo.nDecimateXorDestWidth = 0;
                m_LiveStreamInfo.nDecimateYorDestHeight = 0;
                m_LiveStreamInfo.nDecimateFrames = FramesToDecimate;
                m_LiveStreamInfo.bFieldUpdate = false;
                m_LiveStreamInfo.hLUT = 0;
                m_LiveStreamInfo.nTop = 0;
                // The stream area is the full live capture ROI, from the origin to its width and
                // height.
                m_LiveStreamInfo.nBottom = m_ROILiveCaptureHeight;
                m_LiveStreamInfo.nLeft = 0;
                m_LiveStreamInfo.nRight = m_ROILiveCaptureWidth;
                m_LiveStreamInfo.pLiveVideoDescriptors = IntPtr.Zero;
                m_LiveStreamInfo.hStartEvent = m_hStartEvent;
                m_LiveStreamInfo.hStopEvent = m_hStopEvent;
                m_LiveStreamInfo.hBufferEvent = m_hBufferEvent;
                m_LiveStreamInfo.hErrorEvent = m_hErrorEvent;
                m_LiveStreamInfo.pfnStatusCallback = null;
                m_LiveStreamInfo.dwTriggerStartFrameDelay = 0;
                m_LiveStreamInfo.dwTriggerStopFrameDelay = 0;

                // The unmanaged block is allocated once and overwritten on later captures.
                // CaptureThread later passes this same address to eHD_LiveStreamClose.
                if (m_pLiveStreamInfo == IntPtr.Zero)
                {
                    m_pLiveStreamInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf<LIVESTREAM_INFO>());
                    Marshal.StructureToPtr<LIVESTREAM_INFO>(m_LiveStreamInfo, m_pLiveStreamInfo, false);
                }
                else
                {
                    Marshal.StructureToPtr<LIVESTREAM_INFO>(m_LiveStreamInfo, m_pLiveStreamInfo, true);
                }



                UInt16 nState = IDEA_DEFS.eHD_LiveStreamInit(m_hImageHandle, m_pLiveStreamInfo);

                // Read back after init, so any fields the driver filled in show up in
                // m_LiveStreamInfo.
                m_LiveStreamInfo = (LIVESTREAM_INFO)Marshal.PtrToStructure(m_pLiveStreamInfo, typeof(LIVESTREAM_INFO));
                return nState == 0;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
        }

        /// <summary>
        /// One capture thread starts per StartCapture, with this object as its argument.
        /// </summary>
        private void CreateCaptureThread()
        {
            m_CaptureThreadObject = new object();
            m_CaptureThreadObject = this;
            m_CaptureThread = new Thread(new ParameterizedThreadStart(CaptureThread));
            m_CaptureThread.Start(m_CaptureThreadObject);
        }

        /// <summary>
        /// Runs for one capture. It waits on the start, stop, buffer and error events in 100 ms
        /// slices so it can recheck m_bCapturing, and handles whichever event fired. It loops until
        /// the stop event clears that flag.
        /// </summary>
        private void CaptureThread(object o)
        {
            try
            {
                EventWaitHandle[] hEvents = new System.Threading.EventWaitHandle[]{
                  m_ewhCaptureStart,
                  m_ewhCaptureStop,
                  m_ewhCaptureBuffer,
                  m_ewhCaptureError
                };
                System.Console.WriteLine("Entering Capture Event Loop");
                // Sent first, so the host knows capture is armed before any start event arrives.
                SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_WAIT_TRIGGER, null);
                while (m_bCapturing == true)
                {
                    int WaitResult;
                    {
                        WaitHandle[] waitHandles = hEvents;
                        WaitResult = WaitHandle.WaitAny(waitHandles, 100);
                    }
                    // WaitAny returns the index of the signalled event, or WaitHandle.WaitTimeout
                    // after 100 ms, which falls to default. Each manual-reset event is reset after
                    // handling, so it does not fire again.
                    switch (WaitResult)
                    {
                        case (int)EVENT_INDEX.START:
                            hEvents[0].Reset();
                            // Frame numbering restarts at every start event.
                            frameNumberWrapCount = 0;
                            lastFrameNumberMod16 = 0;
                            lastFrameNumber = 0;

                            // For run-while-low and run-while-high captures, the trigger's
                            // polarity is flipped once streaming starts. StartCapture sets 0 for
                            // run-while-low and this sets 1; run-while-high goes from 1 to 0.
                            switch (m_CaptureModeInUse)
                            {
                                case CAPTURE_MODE.TRIGGER_RUN_WHILE_LOW:
                                    Set("TriggerPolarity", 1, m_CaptureTriggerInUse);
                                    break;
                                case CAPTURE_MODE.TRIGGER_RUN_WHILE_HIGH:
                                    Set("TriggerPolarity", 0, m_CaptureTriggerInUse);
                                    break;
                                default:
                                    break;
                            }

                            SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_START, null);
                            break;
                        case (int)EVENT_INDEX.STOP:
                            System.Console.WriteLine("Capture Stop Event");
                            hEvents[1].Reset();
                            m_bCapturing = false;
                            SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_STOP, null);
                            break;
                        case (int)EVENT_INDEX.BUFFER:
                            // All waiting buffers are drained before the buffer event is reset.
                            HandleCaptureBufferEvent(o);
                            hEvents[2].Reset();
                            break;
                        case (int)EVENT_INDEX.ERROR:
                            System.Console.WriteLine("Capture Error Event");
                            hEvents[3].Reset();
                            break;
                        default:
                            break;
                    }
                }
                return;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                return;
            }
            finally
            {
                // Runs however the loop ends, including by exception. It closes the stream with
                // the same info block PrepareCapture initialised, then closes the AVI file.
                // m_IdeaAVI exists here because PrepareCapture created it before this thread
                // started.
                IDEA_DEFS.eHD_LiveStreamClose(m_hImageHandle, m_pLiveStreamInfo);
                m_IdeaAVI.CloseRecordingFile();
                System.Console.WriteLine("EXITING Capture Thread");
            }
        }

        /// <summary>
        /// Drains every stream buffer GetCaptureData can return. Each frame is added to the AVI
        /// file while capturing, posted to the host as CAPTURE_IMAGE with its frame number and data
        /// pointer, and then released. The buffer goes back to the driver as soon as
        /// SendIdeaMessage returns, so the pointer in the message is meant to be read within that
        /// call.
        /// </summary>
        public void HandleCaptureBufferEvent(object o)
        {
            IntPtr pCaptureData;
            uint nFrameNumber = 0;

            try
            {
                while (GetCaptureData(out pCaptureData, out nFrameNumber))
                {
                    if (m_bCapturing == true)
                    {
                        AddCaptureImage(pCaptureData, nFrameNumber);
                    }

                    IdeaImageInfo ImageInfo;
                    ImageInfo.frameNumber = nFrameNumber;
                    ImageInfo.pData = pCaptureData;
                    SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.CAPTURE_IMAGE, ImageInfo);

                    // release the buffer
                    ReleaseStreamImageBuffer();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
            }
        }

        /// <summary>
        /// Takes the next stream buffer, if any, and returns its data pointer and an extended frame
        /// number. Returns false, with a zero pointer and frame 0, when no buffer is ready or an
        /// exception is caught.
        /// </summary>
        public bool GetCaptureData(out IntPtr pData, out uint nFrameNumberOut)
        {
            uint uFrameNumberOut = 0;
            bool bResult = true;
            try
            {
                int Size = Marshal.SizeOf<HDVID_HEADER>();
                IntPtr pVidHeader = System.Runtime.InteropServices.Marshal.AllocHGlobal(Size);

                //	Get the video header, which contains image data ptr and frame number
                Size = Marshal.SizeOf<IntPtr>();
                // The driver writes the header address into this container, which starts out
                // holding the address of a locally allocated header block.
                IntPtr pVidHeaderContainer = System.Runtime.InteropServices.Marshal.AllocHGlobal(Size);
                Marshal.StructureToPtr<IntPtr>(pVidHeader, pVidHeaderContainer, false);
                m_StreamIntPtrToVidHeader = System.Runtime.InteropServices.Marshal.AllocHGlobal(Size);

                Size = Marshal.SizeOf<HDVID_HEADER>();
                HDVID_HEADER Header = new HDVID_HEADER();

                if (IDEA_DEFS.eHD_GetStreamBuffer(m_hImageHandle, pVidHeaderContainer) == 0)
                {
                    Marshal.FreeHGlobal(m_StreamIntPtrToVidHeader);
                    // On success the placeholder allocation is freed and replaced by the driver's
                    // header pointer, which ReleaseStreamImageBuffer later returns.
                    m_StreamIntPtrToVidHeader = Marshal.ReadIntPtr(pVidHeaderContainer);
                    Header = Marshal.PtrToStructure<HDVID_HEADER>(m_StreamIntPtrToVidHeader);
                    pData = Header.pBuffer;

                    // Only the low 16 bits of the driver's frame number are used.
                    uint FrameNumberMod16 = ((uint)Header.dwFrameN & (uint)0xFFFF);

                    // The first frame after a start event is numbered 0.
                    if (frameNumberWrapCount == 0 && lastFrameNumberMod16 == 0)
                    {
                        uFrameNumberOut = 0;
                    }
                    else if (FrameNumberMod16 < lastFrameNumberMod16)
                    {
                        // A low part smaller than last time means a wrap. For example, with
                        // lastFrameNumber 100, last low part 0xFFF0 and new low part 5, the frames
                        // up to the wrap are 0x10000 − 0xFFF0 = 16, so the new number is 100 + 16
                        // + 5 = 121.
                        uint FrameNumberSinceLastWrap = 0x10000 - lastFrameNumberMod16;
                        uFrameNumberOut = lastFrameNumber + FrameNumberSinceLastWrap + FrameNumberMod16;
                        frameNumberWrapCount++;
                    }
                    else
                    {
                        // Without a wrap the number advances by the change in the low part; from
                        // 121 with last low part 5, a new low part of 9 gives 121 + 9 − 5 = 125.
                        uFrameNumberOut = ((lastFrameNumber + FrameNumberMod16) - lastFrameNumberMod16);
                    }
                    lastFrameNumberMod16 = FrameNumberMod16;
                    lastFrameNumber = uFrameNumberOut;

                    bResult = true;
                }
                else
                {
                    Marshal.FreeHGlobal(m_StreamIntPtrToVidHeader);
                    pData = new IntPtr();
                    uFrameNumberOut = 0;
                    bResult = false;
                }
                Marshal.FreeHGlobal(pVidHeaderContainer);
                Marshal.FreeHGlobal(pVidHeader);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                pData = new IntPtr();
                uFrameNumberOut = 0;
                bResult = false;
            }

            // For interlaced register sets only the returned value is halved; lastFrameNumber
            // keeps the full count, so 125 is reported as 62 while the next frame still counts
            // from 125.
            if (m_RSet.lRegisters.lInterlaced > 0)
            {
                uFrameNumberOut /= 2;
            }

            nFrameNumberOut = uFrameNumberOut;
            return bResult;
        }

        /// <summary>
        /// Builds the bitmap header that describes each AVI frame, converts it to unmanaged memory
        /// in m_pBitmapInfo, and opens the recording file at GetFrameRate's rate. Width and height
        /// come from InputVideoWidth and InputVideoHeight, the register-set image size.
        /// </summary>
        public bool StartAVIRecording(string sCaptureFileName)
        {
            switch (CaptureFormat)
            {
                // 8-bit mono needs a palette: 256 grey entries, where entry i has red, green and
                // blue all equal to i.
                case IDEA_TYPE.IDEA_TYPE_MONO_8:
                    m_BitmapInfo8 = new BITMAPINFO8();
                    m_BitmapInfo8.bmiHeader.biSize = (uint)Marshal.SizeOf<BITMAPINFOHEADER>(m_BitmapInfo.bmiHeader);
                    m_BitmapInfo8.bmiHeader.biWidth = InputVideoWidth;
                    m_BitmapInfo8.bmiHeader.biHeight = InputVideoHeight;
                    m_BitmapInfo8.bmiHeader.biPlanes = 1;
                    m_BitmapInfo8.bmiHeader.biCompression = (uint)0;
                    m_BitmapInfo8.bmiHeader.biXPelsPerMeter = 0;
                    m_BitmapInfo8.bmiHeader.biYPelsPerMeter = 0;
                    m_BitmapInfo8.bmiHeader.biBitCount = 8;
                    m_BitmapInfo8.bmiHeader.biClrUsed = (uint)256;
                    m_BitmapInfo8.bmiHeader.biClrImportant = (uint)256;
                    m_BitmapInfo8.bmiColors = new RGBQUAD[256];
                    int nBytesPerPixel = GetBytesPerPixel(m_CaptureFormat);
                    int nBytes = (m_BitmapInfo8.bmiHeader.biWidth * m_BitmapInfo8.bmiHeader.biHeight * nBytesPerPixel);
                    m_BitmapInfo8.bmiHeader.biSizeImage = (uint)nBytes;

                    int nPaletteEntries;
                    for (nPaletteEntries = 0; nPaletteEntries < 256; nPaletteEntries++)
                    {
                        m_BitmapInfo8.bmiColors[nPaletteEntries].rgbBlue = (byte)nPaletteEntries;
                        m_BitmapInfo8.bmiColors[nPaletteEntries].rgbGreen = (byte)nPaletteEntries;
                        m_BitmapInfo8.bmiColors[nPaletteEntries].rgbRed = (byte)nPaletteEntries;
                        m_BitmapInfo8.bmiColors[nPaletteEntries].rgbReserved = (byte)255;
                    }
                    break;
                case IDEA_TYPE.IDEA_TYPE_RGB_32:
                case IDEA_TYPE.IDEA_TYPE_RGB_24:
                default:
                    m_BitmapInfo = new BITMAPINFO();
                    m_BitmapInfo.bmiHeader.biSize = (uint)Marshal.SizeOf<BITMAPINFOHEADER>(m_BitmapInfo.bmiHeader);
                    m_BitmapInfo.bmiHeader.biWidth = InputVideoWidth;
                    m_BitmapInfo.bmiHeader.biHeight = InputVideoHeight;
                    m_BitmapInfo.bmiHeader.biPlanes = 1;
                    m_BitmapInfo.bmiHeader.biCompression = (uint)0;
                    m_BitmapInfo.bmiHeader.biXPelsPerMeter = 0;
                    m_BitmapInfo.bmiHeader.biYPelsPerMeter = 0;
                    m_BitmapInfo.bmiHeader.biClrUsed = (uint)0;
                    m_BitmapInfo.bmiHeader.biClrImportant = (uint)0;
                    int nBytesPerPixel2 = GetBytesPerPixel(m_CaptureFormat);
                    int nBytes2 = (m_BitmapInfo.bmiHeader.biWidth * m_BitmapInfo.bmiHeader.biHeight * nBytesPerPixel2);
                    m_BitmapInfo.bmiHeader.biSizeImage = (uint)nBytes2;
                    // The bit count is eight times bytes per pixel, so 3 bytes give 24 and 4 give
                    // 32; a 640 by 480 frame at 3 bytes gets biSizeImage 921600.
                    m_BitmapInfo.bmiHeader.biBitCount = (ushort)(nBytesPerPixel2 * 8);
                    break;
            }

            m_IdeaAVI.InitRecording();
            // The palette form is chosen under the same MONO_8 test as the switch above.
            // AddCaptureImage reuses m_pBitmapInfo for every frame.
            if (m_CaptureFormat == IDEA_TYPE.IDEA_TYPE_MONO_8)
            {
                m_IdeaAVI.ConvertPalettizedBMPInfoToIntPtr(m_BitmapInfo8, out m_pBitmapInfo);
            }
            else
            {
                m_IdeaAVI.ConvertBMPInfoToIntPtr(m_BitmapInfo, out m_pBitmapInfo);
            }
            return m_IdeaAVI.OpenRecordingFile(sCaptureFileName, m_pBitmapInfo, GetFrameRate());
        }


        /// <summary>
        /// Appends one frame described by the header StartAVIRecording built; the extended frame
        /// number is cast to int.
        /// </summary>
        public bool AddCaptureImage(IntPtr pData, uint nFrameNumber)
        {
            return m_IdeaAVI.AddImage(m_pBitmapInfo, pData, (int)nFrameNumber);
        }


        /// <summary>
        /// The driver calls this for each live display buffer. Its data pointer is sent as
        /// DISPLAY_IMAGE only if m_GetLiveImageLock is taken within 300 ms; otherwise the frame is
        /// skipped. The buffer is released on both paths, and finally releases the lock only when
        /// it was taken.
        /// </summary>
        public void OnDisplayBuffer(IntPtr pContext, IntPtr pHeader)
        {
            bool bLocked = false;
            try
            {
                HDVID_HEADER Header;
                Header = new HDVID_HEADER();

                m_DisplayIntPtrToVidHeader = pHeader;
                Header = Marshal.PtrToStructure<HDVID_HEADER>(m_DisplayIntPtrToVidHeader);

                bLocked = Monitor.TryEnter(m_GetLiveImageLock, 300);
                if (!bLocked)
                {
                    ReleaseDisplayImageBuffer();
                }
                else
                {
                    SendIdeaMessage(MESSAGE_FROM_IDEA_INTERFACE.DISPLAY_IMAGE, Header.pBuffer);
                    ReleaseDisplayImageBuffer();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
            finally
            {
                if (bLocked)
                {
                    System.Threading.Monitor.Exit(m_GetLiveImageLock);
                }
            }
        }

        /// <summary>
        /// Reads SDTVMode, where a positive value means TV mode. A failed read throws and is
        /// caught, so errors count as not TV mode, which sends Brightness and Contrast down the
        /// register-based path.
        /// </summary>
        private bool IsTVMode()
        {
            try
            {
                UpdateVideoSettingLong Temp;
                Temp = new UpdateVideoSettingLong();

                Temp.lValue = 0;
                Temp.pRSet = IntPtr.Zero;

                UIntPtr dwSize = (UIntPtr)Marshal.SizeOf<UpdateVideoSettingLong>();
                IntPtr pTemp = Marshal.AllocHGlobal(Marshal.SizeOf<UpdateVideoSettingLong>());
                Marshal.StructureToPtr<UpdateVideoSettingLong>(Temp, pTemp, false);

                if (IDEA_DEFS.eHP_GetControlValue(m_nBH, "SDTVMode", dwSize, pTemp) != 0)
                {
                    Marshal.FreeHGlobal(pTemp);
                    throw new System.Exception("SDK - eHP_GetControlValue");
                }

                Temp = Marshal.PtrToStructure<UpdateVideoSettingLong>(pTemp);
                Marshal.FreeHGlobal(pTemp);
                return Temp.lValue > 0;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
        }

        /// <summary>
        /// Frame rate for the AVI file. A valid sync with a nonzero vertical frequency gives that
        /// frequency, halved when interlaced. Otherwise the register set's vertical frequency is
        /// used, halved for interlace, divided by FramesToDecimate + 1 and kept at 1 or more. With
        /// neither source the rate stays 3000.
        /// </summary>
        private int GetFrameRate()
        {
            int nFrameRate = 3000;

            object oData = new object();
            // A placeholder object goes in, and the CurrentSignalInfo branch of Get replaces it
            // with a SIGNAL_INFO.
            Get("CurrentSignalInfo", ref oData);
            SIGNAL_INFO SigInfo = (SIGNAL_INFO)oData;

            if (SigInfo.bSyncValid && SigInfo.dwVFreq != 0)
            {
                // input sync detected - use that value
                if (SigInfo.bInterlaced == true)
                {
                    // For example, a vertical frequency of 5994 with interlace gives 2997.
                    nFrameRate = (int)SigInfo.dwVFreq / 2;
                }
                else
                {
                    nFrameRate = (int)SigInfo.dwVFreq;
                }
            }
            else if (m_RSet.lRegisters.lVerticalFrequency != 0)
            {
                // input sync lost, use default rates
                nFrameRate = m_RSet.lRegisters.lVerticalFrequency;

                // Adjust for interlaced
                if (m_RSet.lRegisters.lInterlaced > 0)
                    nFrameRate /= 2;

                // For example, a register frequency of 6000, not interlaced, with FramesToDecimate
                // 2, gives 6000 / 3 = 2000; a 0 from integer division is raised to 1.
                if (FramesToDecimate > 0)
                {
                    nFrameRate /= (FramesToDecimate + 1);

                    // very bad - we compute zero!
                    if (nFrameRate == 0)
                        nFrameRate = 1;
                }
            }
            else
            {
                nFrameRate = 3000;
            }

            return nFrameRate;
        }


        #endregion Private_Helper_Functions

        /// <summary>
        /// Asks the board for a control's data size by calling eHP_SetControlValue with size 0 and
        /// reading an int back from the buffer. GetControl and SetControl choose their layout from
        /// this size; 0 comes back on an exception.
        /// </summary>
        private int GetControlDataSize(string sControl)
        {
            int nSize = 0;

            try
            {
                IntPtr pSize = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf<int>());
                IDEA_DEFS.eHP_SetControlValue(m_nBH, sControl, UIntPtr.Zero, pSize);
                nSize = Marshal.ReadInt32(pSize);
                Marshal.FreeHGlobal(pSize);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
            return nSize;
        }

        /// <summary>
        /// Reads an integer control in the layout whose size matches GetControlDataSize. Branches
        /// are tried in order, so the first equal size wins. If no size matches, 0 is returned
        /// without any get call. The two register-set layouts carry a copy of m_RSet, freed after
        /// the call; the indexed layout sends nParameter1 as lIndex.
        /// </summary>
        private int GetControl(string sControl, int nParameter1 = 0)
        {
            int nValue = 0;
            try
            {
                UIntPtr uiSize = UIntPtr.Zero;
                IntPtr pData = IntPtr.Zero;
                int nSize = GetControlDataSize(sControl);

                int uiSizeInt = Marshal.SizeOf<int>();
                int UpdateVideoSettingSize = Marshal.SizeOf<UpdateVideoSetting>();
                int UpdateVideoSettingLongSize = Marshal.SizeOf<UpdateVideoSettingLong>();
                int SettingWithIndexSize = Marshal.SizeOf<SettingWithIndex>();

                if (nSize == uiSizeInt)
                {
                    uiSize = (UIntPtr)Marshal.SizeOf<int>();
                    pData = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf<int>());

                    IDEA_DEFS.eHP_GetControlValue(m_nBH, sControl, uiSize, pData);
                    nValue = Marshal.ReadInt32(pData, 0);
                }

                else if (nSize == UpdateVideoSettingSize)
                {
                    UpdateVideoSetting TempStruct;
                    TempStruct = new UpdateVideoSetting();

                    TempStruct.pRSet = Marshal.AllocHGlobal(Marshal.SizeOf<RSET>());
                    TempStruct.Value = 0;
                    Marshal.StructureToPtr<RSET>(m_RSet, TempStruct.pRSet, false);

                    uiSize = (UIntPtr)UpdateVideoSettingSize;
                    pData = Marshal.AllocHGlobal(UpdateVideoSettingSize);
                    Marshal.StructureToPtr<UpdateVideoSetting>(TempStruct, pData, false);

                    IDEA_DEFS.eHP_GetControlValue(m_nBH, sControl, uiSize, pData);
                    TempStruct = Marshal.PtrToStructure<UpdateVideoSetting>(pData);
                    // SetControl writes this field as a byte, so values read here fall in that
                    // range.
                    nValue = (int)TempStruct.Value;
                    Marshal.FreeHGlobal(TempStruct.pRSet);
                }

                else if (nSize == UpdateVideoSettingLongSize)
                {
                    UpdateVideoSettingLong TempStruct;
                    TempStruct = new UpdateVideoSettingLong();

                    TempStruct.pRSet = Marshal.AllocHGlobal(Marshal.SizeOf<RSET>());
                    TempStruct.lValue = 0;
                    Marshal.StructureToPtr<RSET>(m_RSet, TempStruct.pRSet, false);

                    uiSize = (UIntPtr)UpdateVideoSettingLongSize;
                    pData = Marshal.AllocHGlobal(UpdateVideoSettingLongSize);
                    Marshal.StructureToPtr<UpdateVideoSettingLong>(TempStruct, pData, false);

                    IDEA_DEFS.eHP_GetControlValue(m_nBH, sControl, uiSize, pData);
                    TempStruct = Marshal.PtrToStructure<UpdateVideoSettingLong>(pData);
                    nValue = (int)TempStruct.lValue;
                    Marshal.FreeHGlobal(TempStruct.pRSet);
                }

                else if (nSize == SettingWithIndexSize)
                {
                    SettingWithIndex swi;
                    swi = new SettingWithIndex();
                    swi.lIndex = nParameter1;

                    uiSize = (UIntPtr)Marshal.SizeOf<SettingWithIndex>();
                    pData = Marshal.AllocHGlobal(Marshal.SizeOf<SettingWithIndex>());
                    Marshal.StructureToPtr<SettingWithIndex>(swi, pData, false);

                    IDEA_DEFS.eHP_GetControlValue(m_nBH, sControl, uiSize, pData);
                    swi = Marshal.PtrToStructure<SettingWithIndex>(pData);
                    nValue = (int)swi.lValue;

                }

                Marshal.FreeHGlobal(pData);

            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }

            return nValue;
        }

        /// <summary>
        /// Reads the value as ANSI text from a 1024-byte buffer and returns 0 whatever the driver
        /// reports.
        /// </summary>
        private int GetControl(string sControl, out string sRequestedValue)
        {
            UIntPtr uiSize = (UIntPtr)Marshal.SizeOf<IntPtr>();
            IntPtr nStr = Marshal.AllocHGlobal(1024);
            IDEA_DEFS.eHP_GetControlValue(m_nBH, sControl, uiSize, nStr);

            sRequestedValue = Marshal.PtrToStringAnsi(nStr);

            Marshal.FreeHGlobal(nStr);
            return 0;
        }

        /// <summary>
        /// Writes an integer control with the same size-based dispatch as GetControl: a plain int,
        /// either register-set layout with a copy of m_RSet, or the indexed layout with nParameter1
        /// as the index. Driver results are not checked and exceptions are logged, so callers such
        /// as Set see no failure.
        /// </summary>
        private void SetControl(string sControl, int nValue, int nParameter1 = 0)
        {
            try
            {
                UIntPtr uiSize = UIntPtr.Zero;
                IntPtr pData = IntPtr.Zero;

                int nSize = GetControlDataSize(sControl);

                int uiSizeInt = Marshal.SizeOf<int>();
                int UpdateVideoSettingSize = Marshal.SizeOf<UpdateVideoSetting>();
                int UpdateVideoSettingLongSize = Marshal.SizeOf<UpdateVideoSettingLong>();
                int SettingWithIndexSize = Marshal.SizeOf<SettingWithIndex>();

                if (nSize == uiSizeInt)
                {
                    uiSize = (UIntPtr)Marshal.SizeOf<int>();
                    pData = Marshal.AllocHGlobal(Marshal.SizeOf<int>());
                    Marshal.WriteInt32(pData, 0, nValue);

                    IDEA_DEFS.eHP_SetControlValue(m_nBH, sControl, uiSize, pData);
                }

                else if (nSize == UpdateVideoSettingSize)
                {
                    UpdateVideoSetting TempStruct;
                    TempStruct = new UpdateVideoSetting();

                    TempStruct.pRSet = Marshal.AllocHGlobal(Marshal.SizeOf<RSET>());
                    // This layout takes a byte, so a value of 300 is sent as 44.
                    TempStruct.Value = (byte)nValue;
                    Marshal.StructureToPtr<RSET>(m_RSet, TempStruct.pRSet, false);

                    uiSize = (UIntPtr)UpdateVideoSettingSize;
                    pData = Marshal.AllocHGlobal(UpdateVideoSettingSize);
                    Marshal.StructureToPtr<UpdateVideoSetting>(TempStruct, pData, false);

                    IDEA_DEFS.eHP_SetControlValue(m_nBH, sControl, uiSize, pData);
                    Marshal.FreeHGlobal(TempStruct.pRSet);
                }

                else if (nSize == UpdateVideoSettingLongSize)
                {
                    UpdateVideoSettingLong TempStruct;
                    TempStruct = new UpdateVideoSettingLong();

                    TempStruct.pRSet = Marshal.AllocHGlobal(Marshal.SizeOf<RSET>());
                    TempStruct.lValue = (int)nValue;
                    Marshal.StructureToPtr<RSET>(m_RSet, TempStruct.pRSet, false);

                    uiSize = (UIntPtr)UpdateVideoSettingLongSize;
                    pData = Marshal.AllocHGlobal(Marshal.SizeOf<UpdateVideoSettingLong>());
                    Marshal.StructureToPtr<UpdateVideoSettingLong>(TempStruct, pData, false);

                    IDEA_DEFS.eHP_SetControlValue(m_nBH, sControl, uiSize, pData);
                    Marshal.FreeHGlobal(TempStruct.pRSet);
                }
                else if (nSize == SettingWithIndexSize)
                {
                    SettingWithIndex swi;
                    swi = new SettingWithIndex();
                    swi.lIndex = nParameter1;
                    swi.lValue = (int)nValue;

                    uiSize = (UIntPtr)Marshal.SizeOf<SettingWithIndex>();
                    pData = Marshal.AllocHGlobal(Marshal.SizeOf<SettingWithIndex>());
                    Marshal.StructureToPtr<SettingWithIndex>(swi, pData, false);

                    IDEA_DEFS.eHP_SetControlValue(m_nBH, sControl, uiSize, pData);

                }

                Marshal.FreeHGlobal(pData);

            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }

        /// <summary>
        /// Copies sValue to unmanaged ANSI memory and passes its character count, without the
        /// terminator, as the size. Returns 0 on success and -1 when the driver returns nonzero or
        /// any exception occurs.
        /// </summary>
        private int SetControl(string sControl, string sValue)
        {
            try
            {
                IntPtr nStr = Marshal.StringToHGlobalAnsi(sValue);
                if (IDEA_DEFS.eHP_SetControlValue(m_nBH, sControl, (UIntPtr)sValue.Length, nStr) != 0)
                {
                    Marshal.FreeHGlobal(nStr);
                    throw new System.Exception("SDK - eHP_SetControlValue");
                }

                Marshal.FreeHGlobal(nStr);

            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Maps the board's device type, as stored in m_nDeviceType, to an entry index in the
        /// driver's mode list, which supplies the black-level and gain ranges. For example, 28
        /// gives 18, 31 gives 17 and 51 gives 38. Any type not listed gives 27, the same as type
        /// 40.
        /// </summary>
        private int GetModeFromDeviceType(ushort nDeviceType)
        {
            int nMode = 0;
            switch (m_nDeviceType)
            {
                case 28:
                    nMode = 18;
                    break;
                case 32:
                    nMode = 19;
                    break;
                case 33:
                    nMode = 20;
                    break;
                case 34:
                    nMode = 21;
                    break;
                case 35:
                    nMode = 22;
                    break;
                case 36:
                    nMode = 23;
                    break;
                case 31:
                    nMode = 17;
                    break;
                case 37:
                    nMode = 24;
                    break;
                case 38:
                    nMode = 25;
                    break;
                case 39:
                    nMode = 26;
                    break;
                case 40:
                    nMode = 27;
                    break;
                case 41:
                    nMode = 28;
                    break;
                case 42:
                    nMode = 29;
                    break;
                case 43:
                    nMode = 30;
                    break;
                case 44:
                    nMode = 31;
                    break;
                case 45:
                    nMode = 32;
                    break;
                case 46:
                    nMode = 33;
                    break;
                case 47:
                    nMode = 34;
                    break;
                case 48:
                    nMode = 35;
                    break;
                case 49:
                    nMode = 36;
                    break;
                case 50:
                    nMode = 37;
                    break;
                case 51:
                    nMode = 38;
                    break;
                default:
                    nMode = 27;
                    break;
            }
            return nMode;
        }

        /// <summary>
        /// Groups device types into maximum pixel frequencies of 50, 75 or 170; types 28 and 51 and
        /// any unlisted type get 170. Open stores the result in m_nMaxPixelFrequency.
        /// </summary>
        private int GetMaxPixelFrequencyFromDeviceType(int nDeviceType)
        {
            int nMaxPixelFrequency = 0;
            switch (m_nDeviceType)
            {
                case 32:
                case 36:
                case 38:
                case 41:
                case 44:
                    nMaxPixelFrequency = 50;
                    break;
                case 33:
                case 35:
                case 39:
                case 42:
                case 45:
                case 47:
                case 50:
                    nMaxPixelFrequency = 75;
                    break;
                case 28:
                case 51:
                default:
                    nMaxPixelFrequency = 170;
                    break;
            }
            return nMaxPixelFrequency;
        }

        public bool GetIsMonochrome()
        {
            return m_bMonochrome;
        }

        /// <summary>
        /// Boards that can do mono take the current MonoCapture state, and all others are treated
        /// as RGB; afterwards exactly one of m_bMonochrome and m_bRGB is true.
        /// </summary>
        private void SetVideoFormatInfoFromCHP()
        {
            if (m_bCanDoMono == true)
            {
                m_bMonochrome = IsMonoCurrentlyON();
                m_bRGB = !m_bMonochrome;
            }
            else
            {
                m_bMonochrome = false;
                m_bRGB = true;
            }
        }

        /// <summary>
        /// Arms the board to signal m_hTriggerEvent, passing bOneShot through. It records that the
        /// trigger is enabled, so DisableTrigger and CleanUpEventWaitHandles know to undo it.
        /// Returns false when the driver returns nonzero.
        /// </summary>
        public bool EnableTrigger(bool bOneShot)
        {
            try
            {
                if (IDEA_DEFS.eHP_EnableTriggerEvent(m_nBH, m_hTriggerEvent, bOneShot) != 0)
                {
                    throw new System.Exception("SDK - eHP_EnableTriggerEvent");
                }
                m_bTriggerEnabled = true;
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }
        }

        /// <summary>
        /// Disarms the trigger event only if EnableTrigger armed it. If the driver returns nonzero,
        /// the flag stays set and the error is logged.
        /// </summary>
        public void DisableTrigger()
        {
            try
            {
                if (m_bTriggerEnabled == true)
                {
                    if (IDEA_DEFS.eHP_DisableTriggerEvent(m_nBH, m_hTriggerEvent) != 0)
                    {
                        throw new System.Exception("SDK - eHP_DisableTriggerEvent");
                    }
                    m_bTriggerEnabled = false;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }
    }
}

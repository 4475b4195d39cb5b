using System;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms; 

namespace TelvaRia.Net
{
    /// <summary>
    /// Provides generic interface to the capture board that allows you to write device-agnostic capture applications
    /// </summary>
    public class IdeaInterface
    {
        #region Variables
        /// <summary>
        /// Device number 1..count addresses one board; 0 means "all boards" for the methods that
        /// loop.
        /// </summary>
        protected int m_nSelectedDevice = 1;  // allow for multiple device support
       /// <summary>
       /// Slots are used from index 1 upward and slot 0 stays unused, so this array holds at most 8
       /// boards.
       /// </summary>
       public IdeaDevice[] Device = new IdeaDevice[9];  // allow for multiple device support
        protected int m_nDeviceCount;
        protected int m_nSelectedDeviceType = 0;
        protected int m_nMaxPixelFrequency;  
        protected bool m_bMonochrome;
        protected IDEA_TYPE m_CaptureFormat;
        public bool m_bCanDoMono;
        protected int m_CaptureWidth;
        protected int m_CaptureHeight;
        protected int m_ROILiveCaptureWidth;
        protected int m_ROILiveCaptureHeight;
        protected int m_ROISnapWidth;
        protected int m_ROISnapHeight;
        private int m_nFramesToDecimate = 0;
        protected bool m_bRGB = true;
        protected PictureBox m_VideoWindow;
        public string m_sVideoFormatFile = "";
        protected string m_VideoFormatFolder;
        protected string m_CommonFolder;
        protected string m_IdeaFolder;
        public HD_sReport m_sBoardReport;
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// IdeaInterface constructor. Queries boards and IDEA folders
        /// <returns>void</returns> 
        /// </summary>
        public IdeaInterface()
        {
            // initialize
            m_nDeviceCount = QueryBoards();
            // Pointer-size value passed to the native call as its size argument.
            UIntPtr nPtrSize = (System.UIntPtr)System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr));
            IntPtr pString = System.Runtime.InteropServices.Marshal.AllocHGlobal(1024);
            // The same native buffer is reused for all three queries, so each string must be
            // copied out before the next call overwrites it.
            IDEA_DEFS.eHP_GetControlValue(0, "FormatFolder", nPtrSize, pString);
            // Read as ANSI text, null-terminated, from the native buffer.
            m_VideoFormatFolder = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pString);
            IDEA_DEFS.eHP_GetControlValue(0, "CommonFolder", nPtrSize, pString);
            m_CommonFolder = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pString);
            IDEA_DEFS.eHP_GetControlValue(0, "IdeaFolder", nPtrSize, pString);
            m_IdeaFolder = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pString);
            // Released only after all three strings have been copied into managed memory.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pString);
        }

        /// <summary>
        /// Cleans up native DLL resources
        /// <returns>void</returns> 
        /// </summary>
        public void Dispose()
        {
            // Device slots are 1-based, matching the loops in Open and Close.
            for (int i = 1; i <= m_nDeviceCount; i++)
            {
                Device[i].Dispose();
            }           
            // Runs after every device has been disposed so a derived class sees the boards already
            // released.
            Dispose(true);
        }

        /// <summary>
        /// Cleans up native DLL resources
        /// <returns>void</returns> 
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Queries IDEA DLL for registry string
        /// <param name="sValueName">Name of registry value</param>
        /// <param name="sDefault">Default string to return</param>
        /// <returns>value of registry key or sDefault if key doesn't exist</returns> 
        /// </summary>
        public string GetRegistryString(string sValueName, string sDefault)
        {
            // Registry.GetValue returns null when the key is missing and sDefault when only the
            // value is missing, so both cases fall back to sDefault.
            object objValue = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\BoardTest\\API_Settings", sValueName, sDefault);
            if (objValue != null)
            {
                // The stored value must be a string (REG_SZ); any other registry type makes this
                // cast throw.
                return (string)objValue;
            }
            return sDefault;
        }

        /// <summary>
        /// Queries IDEA DLL for registry integer
        /// <param name="sValueName">Name of registry value</param>
        /// <param name="nDefault">Default integer to return</param>
        /// <returns>value of registry key or nDefault if key doesn't exist</returns> 
        /// </summary>
        public int GetRegistryInt(string sValueName, int nDefault)
        {
            // Same fallback rules as GetRegistryString: missing key gives null, missing value
            // gives nDefault.
            object objValue = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\BoardTest\\API_Settings", sValueName, nDefault);
            if (objValue != null)
            {
                // The stored value must be a DWORD; a value stored as text makes this unboxing
                // cast throw.
                return (int)objValue;
            }
            return nDefault;
        }

        /// <summary>
        /// Writes IDEA DLL registry string
        /// <param name="sValueName">Name of registry value</param>
        /// <param name="sValue">String to write</param>
        /// <returns>void</returns> 
        /// </summary>
        public void SetRegistryString(string sValueName, string sValue)
        {
            // Registry.SetValue creates the key path if it does not exist yet.
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\BoardTest\\API_Settings", sValueName, sValue);
        }

        /// <summary>
        /// Writes IDEA DLL integer
        /// <param name="sValueName">Name of registry value</param>
        /// <param name="nValue">Integer to write</param>
        /// <returns>void</returns> 
        /// </summary>
        public void SetRegistryInt(string sValueName, int nValue)
        {
            // An int is written as a DWORD, which is what GetRegistryInt reads back.
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\BoardTest\\API_Settings", sValueName, nValue);
        }

        /// <summary>
        /// Determines if/how many capture boards are installed in the system
        /// <returns>number of boards in the system or 0 on failure</returns> 
        /// </summary>
        public int QueryBoards()
        {
            UInt16 nFlags = 0;
            Int16 nBoardsFound = 0;
            Int16 nReportSize = 0;
            try 
            {
                            
                // Native buffer sized to exactly one report structure for the native call to fill.
                IntPtr pBoardReport = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(HD_sReport)));
                
                // The native call is told the structure size so it can check it against its own
                // layout.
                nReportSize = (Int16)Marshal.SizeOf(typeof(HD_sReport));
                nBoardsFound = IDEA_DEFS.nHP_Report(nFlags, nReportSize, pBoardReport);
                // A negative count is an error from the native call; the buffer is freed and the
                // error thrown here and turned into a return of 0 below.
                if (nBoardsFound < 0)
                {
                    Marshal.FreeHGlobal(pBoardReport);
                    throw new Exception("SDK - n_HPReport");
                }

                // Zero boards is not an error: the user is told, and the report is still read so
                // nBoardCount comes from it.
                if (nBoardsFound == 0)
                {
                    Logger.TheInstance.OutputString("SDK - nHP_Report - No Boards found", null, true);
                    MessageBox.Show("No Contoso capture boards found", "ERROR", MessageBoxButtons.OK);
                }

                // The report is copied into managed memory before the native buffer is freed.
                m_sBoardReport = (HD_sReport)Marshal.PtrToStructure(pBoardReport, typeof(HD_sReport));
                Marshal.FreeHGlobal(pBoardReport);
                // The count returned is the one inside the report, not nBoardsFound.
                return (m_sBoardReport.nBoardCount);

            }
            catch (System.Exception e)
            {
                // Any failure, including a negative board count, ends up here and reports zero
                // boards.
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);

                MessageBox.Show("No Contoso capture boards found", "ERROR", MessageBoxButtons.OK);
                return (0);
            }
        }

        #endregion

        #region Capture related functions
        /// <summary>
        /// Opens all or selected device
        /// <returns>true for success</returns> 
        /// </summary>
        public bool Open()
        {
            bool bRetVal = false;

            try
            {
                // Try to set video format file from registry if not already set
                if (m_sVideoFormatFile == string.Empty || m_sVideoFormatFile == "")
                {
                    // Only filled from the registry when empty, so a value set by the caller
                    // beforehand takes priority.
                    m_sVideoFormatFile = GetRegistryString("VideoFormatFile", "");
                }

                // open only selected device if device is specified
                if (m_nSelectedDevice != 0)
                {
                    // With a board selected, only that board is opened and its result returned.
                    bRetVal = Device[m_nSelectedDevice].Open();
                }
                else
                {                  
                    // With device 0, boards are opened in order and the first failure stops the
                    // loop, leaving earlier boards open.
                    for (int i = 1; i <= m_nDeviceCount; i++)
                    {
                        bRetVal = Device[i].Open();
                        if (!bRetVal)
                            return false;
                    }                    
                }
                // The board's mono support, which the form asks this interface for.
                m_bCanDoMono = SelectedOrFirstDevice.m_bCanDoMono;
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                // An exception returns whatever bRetVal held at that point, which is false unless
                // an earlier step set it.
                Logger.TheInstance.OutputString(e.ToString(), null, false);            
            }
            return bRetVal;
        }


        /// <summary>
        /// Closes a device and releases all resources
        /// <returns>true for success</returns> 
        /// </summary>
        public bool Close()
        {
            try
            {
                // close current selected device
                if (m_nSelectedDevice != 0)
                {
                    // With a board selected, only that board is closed.
                    if (!Device[m_nSelectedDevice].Close())
                        return false;
                }
                else
                {                  
                    // Close all devices 
                    for (int i = 1; i <= m_nDeviceCount; i++)
                    {
                        // Boards are closed in order and the first failure stops the loop, so
                        // later boards stay open.
                        if (!Device[i].Close())
                            return false;
                    }
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Starts a device capturing
        /// Don't check for null sCaptureFileName
        /// <returns>true for success</returns> 
        /// </summary>
        public bool StartCapture(string sCaptureFileName, CAPTURE_MODE CaptureMode)
        {            
            bool bRetVal = false;

            try
            {
                if (m_nSelectedDevice != 0)
                {
                    // The same file name and mode go to the selected board, or to every board
                    // below.
                    bRetVal = Device[m_nSelectedDevice].StartCapture(sCaptureFileName, CaptureMode);
                }
                else
                {
                    for (int i = 1; i <= m_nDeviceCount; i++)
                    {
                        // Stops at the first board that fails to start; boards already started
                        // keep capturing.
                        bRetVal = Device[i].StartCapture(sCaptureFileName, CaptureMode);
                        if (!bRetVal)
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Stops a capturing device
        /// <returns>true on success</returns> 
        /// </summary>
        public bool StopCapture()
        {
            bool bRetVal = false;

            try
            {
                // stop the selected device if supplied
                if (m_nSelectedDevice != 0)
                {
                    // Stops only the selected board when one is chosen.
                    bRetVal = Device[m_nSelectedDevice].StopCapture();
                }
                else
                {
                    for (int i = 1; i <= m_nDeviceCount; i++)
                    {
                        // Stops at the first board that fails; the result is that board's failure.
                        bRetVal = Device[i].StopCapture();
                        if (!bRetVal)
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                bRetVal = false;
            }

            return bRetVal;            
        }

        /// <summary>
        /// Starts a device displaying
        /// <returns>true on success</returns> 
        /// </summary>
        public bool StartDisplay()
        {
            bool bRetVal = false;

            try
            {
                // start the selected device if supplied
                if (m_nSelectedDevice != 0)
                {
                    // Starts display on the selected board only.
                    bRetVal = Device[m_nSelectedDevice].StartDisplay();
                }
                else
                {
                    for (int i = 1; i <= m_nDeviceCount; i++)
                    {
                        // Stops at the first board that fails to start its display.
                        bRetVal = Device[i].StartDisplay();
                        if (!bRetVal)
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                bRetVal = false;
            }

            return bRetVal;

        }

        /// <summary>
        /// Stops a displaying device
        /// <returns>true on success</returns> 
        /// </summary>
        public bool StopDisplay()
        {
            bool bRetVal = false;

            try
            {
                // stop the selected device if supplied
                if (m_nSelectedDevice != 0)
                {
                    // Stops display on the selected board only.
                    bRetVal = Device[m_nSelectedDevice].StopDisplay();
                }
                else
                {
                    for (int i = 1; i <= m_nDeviceCount; i++)
                    {
                        // Stops at the first board that fails to stop its display.
                        bRetVal = Device[i].StopDisplay();
                        if (!bRetVal)
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                bRetVal = false;
            }

            return bRetVal;

        }

        /// <summary>
        /// Updates or refreshes video window 
        /// <returns>void</returns> 
        /// </summary>
        public virtual void UpdateVideoWindow()
        {
            try
            {
                // update the selected device if supplied
                if (m_nSelectedDevice != 0)
                {
                    // Only one window is refreshed; with device 0, board 1 is used.
                    Device[m_nSelectedDevice].UpdateVideoWindow();
                }
                else
                {
                    // updated the first video window found
                    Device[1].UpdateVideoWindow();
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }


        /// <summary>
        /// Instructs a device to take a snapshot 
        /// SnapToFile not working properly on TelvaRia
        /// Use SnapToBitmap or SnapToBuffer
        /// <returns>snapshot of the selected device or null</returns> 
        /// </summary>
        public object Snapshot(SNAPSHOT_MODE SnapMode, SNAP_DATA_TYPE SnapDataType)
        {
            object bitmap = null;
            try
            {
                if (m_nSelectedDevice != 0)
                {
                    // Only this branch returns a snapshot object to the caller.
                    bitmap = Device[m_nSelectedDevice].Snapshot(SnapMode, SnapDataType);
                }
                else
                {
                    // With device 0 every board is snapped, but the results are discarded and null
                    // is returned.
                    for (int i = 1; i <= m_nDeviceCount; i++)
                    {                    
                        // take a snapshot
                        Device[i].Snapshot(SnapMode, SnapDataType);
                    }
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                // Any failure returns null, the same as a board that produced no snapshot.
                return null;
            }
            
            return bitmap;
        }

        /// <summary>
        /// Sets input video format file
        /// <param name="strFormatFile">full path to format file</param>
        /// <returns>false</returns> 
        /// </summary>
		public virtual bool SetVideoFormatFile(string strFormatFile)
		{
			// The base class accepts no format file; a derived class must override this.
			return(false);
		}

        /// <summary>
        /// Launches capture device driver Config dialog.
        /// Don't use Clear App Config File and Format from this dialog
        /// <param name="FormHandle">handle to parent window</param>
        /// <returns>void</returns> 
        /// </summary>
        public virtual void ShowConfigDialog(IntPtr FormHandle)
        {
            // show config dialog for device
            try
            {
                if (m_nSelectedDevice != 0)
                {
                    // With device 0 the dialog opens for board 1.
                    Device[m_nSelectedDevice].ShowConfigDialog(FormHandle);
                }
                else
                {
                    Device[1].ShowConfigDialog(FormHandle);
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }

        /// <summary>
        /// Forces a trigger (if board/device supports this)
        /// Only valid Genlock board, Module or DVI board in continous triggering mode
        /// See HP_nSetTriggerMethod() & HP_nGetTriggerMethod() Sdk functions
        /// <returns>void</returns> 
        /// </summary>
        public virtual void ForceTrigger()
        {
            try
            {
                if (m_nSelectedDevice != 0)
                {
                    // With device 0 the trigger goes to board 1 only.
                    Device[m_nSelectedDevice].ForceTrigger();
                }
                else
                {
                    Device[1].ForceTrigger();
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
            }
        }

        /// <summary>
        /// Gets a device control value (see HD_DEFS.HD_ControlsList for valid controls)
        /// <param name="sPropertyName">PROCAMPLIST Text name</param>
        /// <param name="Value">PROCAMPLIST Value</param>
        /// <param name="nParameter1">ranges from 0 to number of streams specified in upload format file</param>
        /// <returns>0</returns> 
        /// </summary>
        public virtual int Get(string sPropertyName, out int Value, int nParameter1=0)
        {
            // The base class reports 0 for every control.
            Value = 0;
            return (0);
        }

        /// <summary>
        /// Gets a device control value (see HD_DEFS.HD_ControlsList for valid controls)
        /// <param name="sPropertyName">Text version of PROCAMPLIST property name</param>
        /// <param name="sValue">Text version of PROCAMPLIST Value</param>
        /// <returns>0</returns> 
        /// </summary>
        public virtual int Get(string sPropertyName, out string sValue)
        {
            try
            {
                if (m_nSelectedDevice != 0)
                {
                    // The board's answer is passed straight through; the return value is always 0
                    // regardless of what the board returns.
                    Device[m_nSelectedDevice].Get(sPropertyName, out sValue);
                }
                else
                {
                    // chose the first board/device if not selected
                    Device[1].Get(sPropertyName, out sValue);
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                // On failure the caller gets an empty string instead of an unassigned out value.
                sValue = "";
            }

            return (0);
        }

        /// <summary>
        /// Gets a device control value (see HD_DEFS.HD_ControlsList for valid controls)
        /// <param name="sPropertyName">Text version of PROCAMPLIST property name</param>
        /// <param name="oStructure">PROCAMPLIST structure</param>
        /// <returns>0</returns> 
        /// </summary>
        public virtual int Get(string sPropertyName, ref object oStructure)
        {
            // The base class returns no structure for any control.
            oStructure = null;
            return (0);
        }

        /// <summary>
        /// Sets a device control value (see HD_DEFS.HD_ControlsList for valid controls)
        /// <param name="sPropertyName">Text version of PROCAMPLIST property name</param>
        /// <param name="nValue">PROCAMPLIST Value</param>
        /// <param name="nParameter1">ranges from 0 to number of streams specified in upload format file</param>
        /// <returns>0 for success</returns> 
        /// </summary>
        public virtual int Set(string sPropertyName, Int32 nValue, Int32 nParameter1=0)
        {
            // The base class ignores the value and reports success.
            return (0);
        }

        /// <summary>
        /// Sets a device control value (see HD_DEFS.HD_ControlsList for valid controls)
        /// <param name="sPropertyName">Text version of PROCAMPLIST property name</param>
        /// <param name="sValue">Text version of PROCAMPLIST Value</param>
        /// <returns>0 for success</returns> 
        /// </summary>
        public virtual int Set(string sPropertyName, string sValue)
        {
            int nRetVal = 0;
            try
            {
                if (m_nSelectedDevice != 0)
                {
                    // The board's return value is passed on to the caller.
                    nRetVal = Device[m_nSelectedDevice].Set(sPropertyName, sValue);
                }
                else
                {
                    // chose the first board/device if not selected
                    nRetVal = Device[1].Set(sPropertyName, sValue);
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString(), null, false);
                nRetVal = -1;
            }

            return nRetVal;
        }

        /// <summary>
        /// Sets a device control value (see HD_DEFS.HD_ControlsList for valid controls)
        /// <param name="sPropertyName">Text version of PROCAMPLIST property name</param>
        /// <param name="oStructure">PROCAMPLIST structure</param>
        /// <returns>0 for success</returns> 
        /// </summary>
        public virtual int Set(string sPropertyName, object oStructure)
        {
            // The base class ignores the structure and reports success.
            return (0);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets number of devices detected
        /// <param name="none"></param>
        /// <returns>total number of devices or boards in the system</returns> 
        /// </summary>
        public virtual int DeviceCount
        {
            get { 
                return m_nDeviceCount;
            }
            // Read-only in effect: assignments are ignored.
            set { }
        }

        /// <summary>
        /// Gets or sets selected device
        /// <param name="none"></param>
        /// <returns>device number</returns> 
        /// </summary>
        public virtual int SelectedDevice
        {
            get
            {
                return m_nSelectedDevice;
            }
            set
            {
                // No range check: the value must be 0 or a filled device slot, or the per-device
                // members will fail.
                m_nSelectedDevice = value;
            }
        }

        /// <summary>
        /// The selected board, or board 1 when device 0 (all boards) is selected, as the methods
        /// above choose.
        /// </summary>
        protected IdeaDevice SelectedOrFirstDevice
        {
            get { return Device[m_nSelectedDevice != 0 ? m_nSelectedDevice : 1]; }
        }

        /// <summary>
        /// Gets pixel width of input video signal based on input format file or mode detect
        /// <param name="none"></param>
        /// <returns>pixel width of input video signal</returns> 
        /// </summary>
        public virtual int InputVideoWidth
        {
            get {
                return SelectedOrFirstDevice.InputVideoWidth;
            }
            set { }
        }

        /// <summary>
        /// Gets height of input video signal based on input format file or mode detect
        /// <param name="none"></param>
        /// <returns>scan line height of input video signal</returns> 
        /// </summary>
        public virtual int InputVideoHeight
        {
            get { 
                return SelectedOrFirstDevice.InputVideoHeight;
            }
            set { }
        }

        /// <summary>
        /// Gets or sets video window or picture box control used to display live video
        /// <param name="none"></param>
        /// <returns>PictureBox class of either a form or usercontrol</returns> 
        /// </summary>
        public PictureBox VideoWindow
        {
            get
            {
                return SelectedOrFirstDevice.VideoWindow;
            }
            set
            {
               // Assigns the window to the selected board only.
               SelectedOrFirstDevice.VideoWindow = value;
            }
        }

        /// <summary>
        /// Gets or sets 
        /// <returns>returns width of "live capture ROI"</returns> 
        /// </summary>
        public virtual int ROILiveCaptureWidth
        {
            get {
                return SelectedOrFirstDevice.ROILiveCaptureWidth;
            }
            set {
                // ROI values are stored per board, not in this class.
                SelectedOrFirstDevice.ROILiveCaptureWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets 
        /// <returns>returns height of "live capture ROI"</returns> 
        /// </summary>
        public virtual int ROILiveCaptureHeight
        {
            get {
                return SelectedOrFirstDevice.ROILiveCaptureHeight;
            }
            set {
                SelectedOrFirstDevice.ROILiveCaptureHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets 
        /// <returns>returns width of "snapshot ROI"</returns> 
        /// </summary>
        public virtual int ROISnapWidth
        {
            get {
                return SelectedOrFirstDevice.ROISnapWidth;
            }
            set {
                SelectedOrFirstDevice.ROISnapWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets 
        /// <returns>returns height of "snapshot ROI"</returns> 
        /// </summary>
        public virtual int ROISnapHeight
        {
            get {
                return SelectedOrFirstDevice.ROISnapHeight;
            }
            set {
                SelectedOrFirstDevice.ROISnapHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets 
        /// <returns>returns capture format of the selected device</returns> 
        /// </summary>
        public virtual IDEA_TYPE CaptureFormat
        {
            get {
                return SelectedOrFirstDevice.CaptureFormat;
            }
            set {
                // Stored on the selected board; the local capture format field is not updated.
                SelectedOrFirstDevice.CaptureFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets true if device detects valid incoming video signal
        /// Only valid ofr Frame grabbers, Pixelvalue/Topaz, Genlock boards
        /// </summary>
        public virtual bool IsVideoDetected
        {
            get
            {
                // The base class never detects a signal.
                return false;
            }
            set { }
        }

        /// <summary>
        /// Gets or sets number of frames to decimate
        /// </summary> 
        public int FramesToDecimate {
            get {
                return m_nFramesToDecimate;
            }
            set {
                // Stored only here, not passed on to any board.
                m_nFramesToDecimate = value;
            }
        }

        /// <summary>
        /// Returns video format folder
        /// <returns>Video format folder as specified in the registry</returns>
        /// </summary>
        public string FormatFolder
        {
            get {
                // Read from the registry on every call, with a fixed default path when the key or
                // the value is missing.
                return (string)Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Foresight\\IDEA\\Common", "CHP_DIR", null) ?? "C:\\Users\\Public\\Documents\\Foresight\\Video Formats";
            }
            set { }
        }

        /// <summary>
        /// Returns common data folder 
        /// <returns>Common folder as specified in IDEA ini file</returns>
        /// </summary>
        public string CommonFolder
        {
            // Fixed when this object is constructed; later native changes are not seen.
            get { return (m_CommonFolder);}
            set { }
        }

        /// <summary>
        /// Returns IDEA install folder
        /// <returns>IDEA install folder as specified in IDEA ini file</returns>
        /// </summary>
        public string IdeaFolder
        {
            get { return (m_IdeaFolder); }
            set { }
        }

        /// <summary>
        /// Returns device type of first device installed or selected device
        /// <returns>device type</returns>
        /// </summary>
        public int SelectedDeviceType
        {
            get {
                // With device 0 the type of board 1 is reported.
                if (m_nSelectedDevice == 0)
                {
                    // default the first device
                    return (Device[1].DeviceType);
                }
                else
                {
                    return (Device[m_nSelectedDevice].DeviceType);
                }
            }
            set { }
        }

        /// <summary>
        /// Returns device pixel frequency of first device installed or selected device
        /// <returns>pixel frequency</returns>
        /// </summary> 
        public int MaxPixelFrequency
        {
            get { 
                return m_nMaxPixelFrequency; 
            }
            set { }
        }
       
        /// <summary>
        /// Gets Snap Trigger Once property 
        /// <param name="none"></param>
        /// <returns>false</returns> 
        /// </summary>
        public virtual bool SnapshotTriggerOnce
        {
            get { return (false); }
            set { }
        }

        

        #endregion


        /// <summary>
        /// Goes through the CaptureFormat property, so the value lands on the selected board.
        /// </summary>
        public virtual void SetCaptureFormat(IDEA_TYPE capFormat)
        {
            // just sets a simple variable in this base class
            CaptureFormat = capFormat;
        }

        /// <summary>
        /// Example: 640 x 480 in RGB_32 needs 640 * 480 * 4 = 1,228,800 bytes per frame.
        /// </summary>
        public virtual int GetBytesPerPixel(IDEA_TYPE CaptureFormat)
        {
            switch (CaptureFormat)
            {
                case IDEA_TYPE.IDEA_TYPE_MONO_8:
                case IDEA_TYPE.IDEA_TYPE_YONLY_8:
                    return 1;
                case IDEA_TYPE.IDEA_TYPE_YCBCR_16:
                    // Arrives as RGB_32, as MONO_16 and YONLY_16 do.
                    return 4;
                case IDEA_TYPE.IDEA_TYPE_MONO_10:
                case IDEA_TYPE.IDEA_TYPE_RGB555_16:
                case IDEA_TYPE.IDEA_TYPE_RGB565_16:
                case IDEA_TYPE.IDEA_TYPE_BGR555_16:
                    return 2;
                case IDEA_TYPE.IDEA_TYPE_RGB_24:
                    return 3;
                case IDEA_TYPE.IDEA_TYPE_MONO_16:
                case IDEA_TYPE.IDEA_TYPE_YONLY_16:
                case IDEA_TYPE.IDEA_TYPE_RGB_32:
                case IDEA_TYPE.IDEA_TYPE_BGR_32:
                    return 4;
                // BGR_24 and unknown formats are treated as 3 bytes per pixel, the same as RGB_24.
                default:
                    return 3;
            }
        }
    }
}

/*
 * Routes property reads and writes to a set of IdeaDevice_API objects, one per board, which the
 * constructor builds at indexes 1 through m_nDeviceCount. m_nSelectedDevice decides where each Get
 * or Set call goes. A nonzero value sends the call to that one device. Zero makes the Set methods
 * apply the value to every device in turn, while the Get methods fall back to a default result.
 * The Set methods catch any exception, write it to the console and the Logger, and return -1.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TelvaRia.Net
{
    /// <summary>
    /// Implementation for IdeaInterface Using the IdeaDs.NET DLL
    /// </summary>
    public class IdeaInterface_API : IdeaInterface
    {
        #region Private Constant and Type Definitions

        /// <summary>
        /// Event Index for looking up strings for DLL Event Callbacks.
        /// </summary>
        private enum EVENT_INDEX {
            START = 0,
            STOP = 1,
            BUFFER = 2,
            ERROR = 3
        }

        /// <summary>
        /// Error codes returned when claiming a board.
        /// </summary>
        private enum IDEA_ERRORS {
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

        #endregion


        /// <summary>
        /// Reads from the selected device; with no device selected (index 0), board 1 is read.
        /// </summary>
        public override int InputVideoWidth
        {
            get
            {
                return SelectedOrFirstDevice.InputVideoWidth;
            }

            set
            {
                
            }
        }

        public override int InputVideoHeight
        {
            get
            {
                return SelectedOrFirstDevice.InputVideoHeight;
            }

            set
            {
                
            }
        }

        public override bool IsVideoDetected
        {
            get
            {
                return false;
            }

            set
            {
            }
        }

        public override bool SnapshotTriggerOnce
        {
            get
            {
                return false;
            }

            set
            {
            }
        }

        #region Public Constructors

        /// <summary>
        /// Constructor.  Create a device object for each device.
        /// </summary>
        public IdeaInterface_API(Form1.IdeaInterfaceCallback OnIdeaInterfaceMessage, PictureBox VideoWindow, object o)
        {
            Int32 i;


            // Devices are numbered from 1, so this loop never fills slot 0 and index 0 stays free
            // to mean no device is selected. For example, a count of 2 fills Device[1] and
            // Device[2].
            for (i = 1; i <= m_nDeviceCount; i++)
            {
                // Every device receives the same message callback, video window and extra object,
                // so messages from all boards reach the one handler.
                Device[i] = new IdeaDevice_API(i, OnIdeaInterfaceMessage, VideoWindow, o);
            }
        }
        #endregion

        #region Get methods

        public override int Get(string sPropertyName, out int Value, int nParameter1 = 0)
        {
            // nTemp starts at 0, so with no device selected the caller gets Value 0 and a return
            // of 0, the same as a device that reports 0.
            Int32 nTemp = 0;
            int n = 0;

            if (m_nSelectedDevice != 0)
            {
                n = Device[m_nSelectedDevice].Get(sPropertyName, out nTemp, nParameter1);   
            }
        
            Value = nTemp;
            return n;
        }

        public override int Get(string sPropertyName, out string sValue)
        {
            sValue = "";

            return 0;
        }

        public override int Get(string sPropertyName, ref object oData)
        {
            int n = 0;

            if (m_nSelectedDevice != 0)
            {
                n = Device[m_nSelectedDevice].Get(sPropertyName, ref oData);
            }
            else
            {
                // Unlike the int overload, this overload reports -1 when no device is selected,
                // and oData is returned unchanged.
                n = -1;
            }

            return n;
        }
        #endregion

        #region Set Methods

        public override int Set(string sPropertyName, int nValue, int nParameter1=0)
        {
            int n = 0;

            try {
                    if (m_nSelectedDevice != 0)
                    {
                        // Only the selected device is changed; the other devices keep their
                        // current values.
                        n = Device[m_nSelectedDevice].Set(sPropertyName, nValue, nParameter1);
                    }
                    else
                    {
                        // Set for all devices.
                        for(int i = 1; i <= m_nDeviceCount; i++)  
                        {
                            // n is overwritten on each pass, so the caller sees only the
                            // highest-numbered device's result. With three devices, the value
                            // returned comes from Device[3]. If a device throws, the
                            // lower-numbered devices have already been updated and the
                            // higher-numbered ones are skipped.
                            n = Device[i].Set(sPropertyName, nValue, nParameter1);
                        }
                    }
             }
             catch (Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
                // The exception is logged and then replaced by -1, so callers must check the
                // return value rather than catch the exception.
                return -1; 
            }

             return n;
        }

        public override int Set(string sPropertyName, string sValue)
        {
            int n = 0;

            try
            {
                if (m_nSelectedDevice != 0)
                {
                    n = Device[m_nSelectedDevice].Set(sPropertyName, sValue);
                }
                else
                {
                    // Set for all devices.
                    for (int i = 1; i <= m_nDeviceCount; i++)
                    {
                        // As with the int overload, each device's return value replaces the
                        // previous one.
                        n = Device[i].Set(sPropertyName, sValue);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());

                return -1;
            }

            return n;
        }

        public override int Set(string sPropertyName, object oData)
        {
            // A null object is rejected before any device is touched, and the result is the same
            // -1 that a caught exception produces.
            if (oData == null) return -1;

            int n = 0;


            try
            {
                if (m_nSelectedDevice != 0)
                {
                    n = Device[m_nSelectedDevice].Set(sPropertyName, oData);
                }
                else
                {
                    // Set for all devices.
                    for(int i = 1; i <= m_nDeviceCount; i++)  
                    {
                        n = Device[i].Set(sPropertyName, oData);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception caught: {0}", e);
                Logger.TheInstance.OutputString(e.ToString());
                return -1;
            }

            return n;
        }
        #endregion


        #region Methods
        private void ChooseVideoFormatFile(out string sVideoFormat)
        {
            // Configure open file dialog box
            string sPath = m_VideoFormatFolder;

            // The dialog opens in m_VideoFormatFolder. RestoreDirectory puts the process's current
            // directory back after the user browses, so later relative paths still resolve as
            // before.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = sPath;
            dlg.RestoreDirectory = true;
            dlg.Title = "Select CHP File";
            dlg.DefaultExt = "chp";
            // Filter entries alternate between a label and a pattern. FilterIndex is 1-based, so a
            // value of 1 preselects the chp pattern while still allowing All files.
            dlg.Filter = "chp files (*.chp)|*.chp|All files (*.*)|*.*";
            dlg.FilterIndex = 1;

            // Show open file dialog box
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Open document
                sVideoFormat = dlg.FileName;
            }
            else sVideoFormat = "";
            // This line runs after both the OK branch and the cancel branch, so the dialog's
            // resources are released once sVideoFormat holds either the chosen path or an empty
            // string.
            dlg.Dispose();
        }

        #endregion
    }
}

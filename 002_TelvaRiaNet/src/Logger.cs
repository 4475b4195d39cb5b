/*
 * Writes result lines to a log file and, optionally, to a status-bar panel through a settable
 * callback, with one shared instance handed out by TheInstance. The static flags FileLoggerOn and
 * StatusDisplayOn choose the outputs. The file name is static and shared by all instances, while
 * the writer belongs to each instance. The file is opened in the constructor when FileLoggerOn is
 * already true, otherwise by OutputString on the first line logged. Close and Dispose both close
 * the writer.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace TelvaRia.Net {
    public class Logger : IDisposable {
        public static Logger TheInstance {
            get {
                // The outer check skips the lock once the instance exists; the inner check stops
                // two threads that both saw null from each building a Logger.
                if (instance == null) // avoid expensive lock if at all possible
                {
                    lock (m_accessLocker) {
                        if (instance == null) {
                            instance = new Logger();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// A file is opened when the logger is built with FileLoggerOn true, else at the first line
        /// logged after FileLoggerOn is turned on. Set LoggerFilename before that.
        /// </summary>
        public Logger() {
            // FileLoggerOn starts true, so by default the file is opened as soon as the instance
            // is built.
            if (m_FileLoggerOn) {
                CreateFile();
            }
        }

        private void CreateFile() {
            bool bUseGivenFilename = true;
            if (m_strLoggerFilename == null || m_strLoggerFilename.Length <= 0) {
                bUseGivenFilename = false;
            }
            // A null or empty name falls back to a generated one of the form
            // name_yyyyMMdd_HHmmss.log in the current directory, where name is the calling
            // assembly's name. It is stored back into the static field, so later calls reuse it.
            if (!bUseGivenFilename) {
                DateTime inidate = DateTime.Now;
                string strinidate = inidate.ToString("yyyyMMdd_HHmmss");
                string strExeName = Assembly.GetCallingAssembly().GetName().Name;
                string strFilename = strExeName + "_" + strinidate;
                m_strLoggerFilename = Directory.GetCurrentDirectory() + "\\" + strFilename + ".log";
            }
            // An existing file of that name is deleted first, so each log starts empty.
            if (File.Exists(m_strLoggerFilename)) {
                File.Delete(m_strLoggerFilename);
            }
            m_theWriter = new System.IO.StreamWriter(m_strLoggerFilename);
            // AutoFlush pushes each line to disk at once, so the log holds everything written even
            // if Close is never reached.
            m_theWriter.AutoFlush = true;
            m_bFileCreated = true;
        }

        /// <summary>
        /// Passing false leaves the writer untouched, since a managed object may already have been
        /// finalized when the finalizer runs.
        /// </summary>
        ~Logger() {

           Dispose(false);
        }

        public Form1.UpdateStatusBarInfoPanelCallback UpdateStatusBarInfoPanelDelegate {
            // This writes the static field, so a delegate set through any instance is used by
            // every instance.
            set { UpdateStatusBarInfoPanel = value; }
        }
        public static Form1.UpdateStatusBarInfoPanelCallback UpdateStatusBarInfoPanel = null;
        //-------------------------------------------------------------

        private static string m_strLoggerFilename = null;
        public string LoggerFilename {
            get { return m_strLoggerFilename; }
            set { m_strLoggerFilename = value; }
        }

        public static bool FileLoggerOn {
            get { return m_FileLoggerOn; }
            set { m_FileLoggerOn = value; }
        }

        public static bool StatusDisplayOn {
            get { return m_StatusDisplayOn; }
            set { m_StatusDisplayOn = value; }
        }

        //
        // Dispose() calls Dispose(true)
        //
        public void Dispose() {
            Dispose(true);

            // Tell GC not to call its finalizer when 
            // the destructor eventually executes.
            GC.SuppressFinalize(this);
        }

        //
        // The bulk of the clean-up code is implemented in Dispose(bool)
        //
        protected virtual void Dispose(bool disposing) {
            // true if the destructor has not been called
            if (!disposed) {
                // disposing = true if Dispose() called, false if destructor...
                if (disposing) {
                    // call dispose on any objects that your object contains
                    // Such as FileStreams, Sockets, etc...
                    if (m_theWriter != null) {
                        m_theWriter.Close();
                        m_theWriter = null;
                    }
                }

                // tell yourself that you've been disposed
                disposed = true;
            }
        }
        /// <summary>
        /// The file gets the main line plus " - Passed" or " - FAILED", and the sub line, if any,
        /// on its own line after " ---&gt; ". For example, OutputString("Open port", "busy") with
        /// the default bPassState writes "Open port - FAILED" then " ---&gt; busy". The status
        /// panel gets only the bare main line.
        /// </summary>
        public void OutputString(string strMainOutputLine, string strSubOutputLine = null, Boolean bPassState = false) {
            if (m_FileLoggerOn || m_StatusDisplayOn) {
                try {
                    String strPassState = (bPassState) ? "Passed" : "FAILED";
                    string strBufOut = string.Format("{0} - {1}", strMainOutputLine, strPassState);

                    // The file is made at the first line logged while FileLoggerOn is true.
                    if (m_FileLoggerOn) {
                        if (!m_bFileCreated) {
                            CreateFile();
                        }
                        // Dispose sets the writer to null but leaves m_bFileCreated set, so after
                        // Dispose nothing is reopened and nothing is written.
                        if (m_theWriter != null) {
                            m_theWriter.WriteLine(strBufOut);
                            if (strSubOutputLine != null && strSubOutputLine.Length > 0) {
                                strSubOutputLine = strSubOutputLine.Insert(0, " ---> ");
                                m_theWriter.WriteLine(strSubOutputLine);
                            }
                        }
                    }

                    if (m_StatusDisplayOn) {
                        if (UpdateStatusBarInfoPanel != null) {
                            UpdateStatusBarInfoPanel(STATUS_BAR_PANEL_PANE.RIGHT, strMainOutputLine);
                        }
                    }
                } catch (Exception logexc) {
                    // Any exception from writing or from the callback is printed to the console
                    // and swallowed, so logging never throws to the caller.
                    System.Console.WriteLine("Exception caught: {0}", logexc);
                }
            }

        }
        //--------------------------------------------------------
        public void Close() {
            // The writer is closed but not set to null, and m_bFileCreated stays true, so later
            // OutputString calls do not reopen the file.
            if (m_bFileCreated) {
                try {
                    if (m_theWriter != null) {
                        m_theWriter.Close();
                    }
                } catch (Exception logexc) {
                    System.Console.WriteLine("Exception caught: {0}", logexc);
                }
            }

        }

        //-----------------------------------------------
        // Private Members
        //-----------------------------------------------
        private static Logger instance = null;
        private static readonly object m_accessLocker = new object();
        private bool disposed = false;

        private System.IO.StreamWriter m_theWriter = null;

        private static bool m_StatusDisplayOn = false;
        private static bool m_FileLoggerOn = true;
        private bool m_bFileCreated = false;
    }
}

using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace TelvaRia.Net
{
    /// <summary>
    /// Some utility code used by the program
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Shell folder id for the user's video folder, passed to SHGetSpecialFolderPath.
        /// </summary>
        public const UInt16 CSIDL_MYVIDEO = 0x000e;

        /// <summary>
        /// External code for determining directories.
        /// </summary>
        [DllImport("Shell32.dll", EntryPoint = "SHGetSpecialFolderPath")]
        public static extern int SHGetSpecialFolderPath(IntPtr hwndOwner, IntPtr pszPath, int nFolder, int fCreate);

        /// <summary>
        /// Utility method for creating a filename. A program might exist that would want to choose the name for itself, but
        /// this helper method is useful for creating reasonable and unique names for a recording.
        /// </summary>
        /// <param name="sVideoFolderPath">Path to a directory to put video files</param>
        /// <param name="sBaseName">The first part of the filename that will build a unique name (i.e. DEMO)</param>
        /// <returns>The full path of the recording file</returns>
        public static string CreateRecordingFilename(string sVideoFolderPath, string sBaseName)
        {
            bool bFilenameExists = true;
            StringBuilder sbFileName = new StringBuilder();

            String sFilePath = "";

            // Filename suffix counter
            int iFilenameSuffix = 1;

            // Determine appropriate path
            if (String.IsNullOrEmpty(sVideoFolderPath))
            {
                // No path passed in, get the default path.
                sFilePath = GetVideoFileFolder();
            }
            else
            {
                // A path was passed, if it exists, use it
                if (Directory.Exists(sVideoFolderPath))
                {
                    sFilePath = sVideoFolderPath;
                }
                else
                {
                    // A non-empty path that does not exist is rejected rather than created; only a
                    // null or empty path falls back to the user's video folder.
                    throw new Exception("sVideoFolderPath doesn't exist!");
                }
            }

            // Suffixes (1), (2), ... are tried until one gives a name no file has yet.
            while(bFilenameExists)
            {
                // Create the filename requested
                sbFileName.Clear();
                // The folder and base name are joined without checking for a trailing backslash or
                // for characters that are invalid in file names, apart from the slash replacement
                // below.
                sbFileName.Append(sFilePath + "\\" + sBaseName + "_");

                String sVal = String.Format("({0})", iFilenameSuffix);
                // The date comes from the current culture's short date format, so the name changes
                // with regional settings; e.g. base DEMO on 3/7/2024 in en-US gives
                // DEMO_3-7-2024(1).avi once slashes are replaced.
                sbFileName.Append(DateTime.Now.ToShortDateString() + sVal + ".avi");

                // Make sure no slash in filename
                sbFileName.Replace('/', '-');

                // Check to see if file exists
                if (File.Exists(sbFileName.ToString()))
                {
                    ++iFilenameSuffix;
                }
                else
                {
                    bFilenameExists = false;
                }
            }

            return sbFileName.ToString();
        }

        private static string GetVideoFileFolder()
        {
            // 1024 bytes covers the MAX_PATH buffer the shell call writes into.
            IntPtr PathResult = Marshal.AllocHGlobal(1024);
            try
            {
                if (SHGetSpecialFolderPath(IntPtr.Zero, PathResult, CSIDL_MYVIDEO, 0) == 0)
                {
                    throw new Exception("Video folder not found!");
                }

                // Read as ANSI because the import does not set a CharSet, so the ANSI form of the
                // shell function is the one bound.
                return Marshal.PtrToStringAnsi(PathResult);
            }
            finally
            {
                Marshal.FreeHGlobal(PathResult);
            }
        }
    }
}

using System;
using System.Linq;

namespace TelvaRia.Net
{
    /// <summary>
    /// Contains all detailed control settings for the Idea control. Bools as TRUE/FLASE
    /// in uppercase to allegance with C/C++ code for other inheriting applications.
    /// </summary>
    public struct TelvaRiaSettings
    {
        /// <summary>
        /// The type of driver to communicate with the Idea hardware.
        /// </summary>
        public IDEA_INTERFACE_TYPE IdeaInterfaceType;       /// Native, ActiveX, or DShow control
        /// <summary>
        /// If TRUE, overrides the CHP file format for setting the display settings
        /// </summary>
        public bool bOverrideIdeaSettings;

        /// <summary>
        /// Full path to .chp file. If empty or missing, then require user
        /// selection. The .chp file determines resolution, pixel clock, scanning
        /// modes and various operational modes.
        /// </summary>
        public String sVideoFormatFile;      
        /// <summary>
        /// TRUE indicates that the DLL is to enable auto-detect for modes compatible with
        /// the PCI module behing used. CHP required as a seed.
        /// </summary>
        public bool bAutoDetect;                /// < True to auto-detect .chp format
        /// <summary>
        /// TRUE to indicate that the DLL is to enable auto-switching.
        /// </summary>
        public bool bAutoSwitch;                /// < True to auto-switch .chp format
        /// <summary>
        /// Identifies the input to the Idea-422-xx. Some models support more than
        /// one input.
        /// </summary>
        public int SelectedInput;               /// < Input to the PCI module
        /// <summary>
        /// Normal capture mode, or VESA scan.
        /// </summary>
        public CAPTURE_MODE CaptureMode;            /// < Capture mode.
        /// <summary>
        /// Snapshot mode (immediate or external trigger).
        /// </summary>
        public SNAPSHOT_MODE SnapshotMode;          /// < Snapshot mode
        /// <summary>
        /// TRUE to indicate that the input will signal only at the first external
        /// trigger event
        /// </summary>
        public bool bSnapshotTriggerOnce;            /// <  TRUE when operation is to be single-shot triggered
        /// <summary>
        /// Format of frame buffers.
        /// </summary>
        public IDEA_TYPE CaptureFormat;             /// < IDEA_TYPE image data format specification.

        /// <summary>
        /// TRUE to enable an active AVI encoding output file
        /// </summary>
        public bool bRecordingEnabled;          /// True if AVI recording should be done from capture
        /// <summary>
        /// TRUE to enable auto-generation of a file name for the recording
        /// </summary>
        public bool bAutoGenerateFilename;      /// True if the AVI filename should be auto-generated
        /// <summary>
        /// Full path to AVI file
        /// </summary>
        public String sRecordingFilename;       /// Filename for the AVI recording
        /// <summary>
        /// TRUE to save the returned frame directly out as a uncompressed bitmap file
        /// </summary>
        public bool bSaveSnapshot;              /// True if snapshot frames reurned should be saved to a uniquely named TIFF file.
        /// <summary>
        /// Full path to uncompressed bitmap file name for output
        /// </summary>
        public String sSnapshotFilename;        /// Save filename for the TIFF snapshot frames (unique names will be created)
    };
}

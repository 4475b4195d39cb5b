using System;
using System.Linq;

namespace TelvaRia.Net
{
    /// <summary>
    /// C# representation of the options in the Idea API DLL that are user
    /// selectable. Bools represented as upper case to all C++ compatibility.
    /// </summary>
    public struct IdeaApiSettings
    {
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
        /// Not used.
        /// </summary>
        public int CaptureTriggerSelect;        /// < Not used
        /// <summary>
        /// TRUE to indicate that the input will signal only at the first external
        /// trigger event
        /// </summary>
        public bool bSnapshotTriggerOnce;            /// <  TRUE when operation is to be single-shot triggered
        /// <summary>
        /// Snapshot mode (immediate or external trigger).
        /// </summary>
        public SNAPSHOT_MODE SnapshotMode;          /// < Snapshot mode
        /// <summary>
        /// Not used.
        /// </summary>
        public int SnapshotTriggerSelect;       /// < Not used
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
    };
}

using System;
using System.Linq;

namespace TelvaRia.Net
{
    /// <summary>
    /// Viewable C# data structure that maps to the unmanagged pixel buffer from the
    /// Idea PCI module.
    /// </summary>
    public struct IdeaImageInfo
    {
        /// <summary>
        /// Reserved full field number used internally by the DLL
        /// </summary>
        public uint frameNumber;        /// Reserved
        /// <summary>
        /// Pointer to image buffer which is valid for a single call.
        /// </summary>
        public IntPtr pData;            /// Image buffer pointer. May be overritten with the next return.
    };
}

// Stand-in for the DirectShow class library (Windows' capture graph framework and the capture card's
// WDM driver): one capture device with a 640x480, 24-bit output pin; the graph builds no real graph.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;

namespace DirectShow
{
    public struct HRESULT
    {
        internal int m_Value;
        public HRESULT(int value)
        {
            m_Value = value;
        }
        public void Assert()
        {
            Debug.Assert(COMHelper.SUCCEEDED(this));
        }
    }

    public static class COMHelper
    {
        public static readonly HRESULT S_OK = new HRESULT(0);
        public static readonly HRESULT NOERROR = new HRESULT(0);
        public static readonly HRESULT E_FAIL = new HRESULT(unchecked((int)0x80004005));
        public static bool SUCCEEDED(HRESULT hr)
        {
            return hr.m_Value >= 0;
        }
    }

    public static class PinCategory
    {
        public static readonly Guid Capture = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid Preview = new Guid("fb6c4282-0353-11d1-905f-0000c0cc16ba");
    }

    public static class MediaType
    {
        public static readonly Guid Video = new Guid("73646976-0000-0010-8000-00aa00389b71");
    }

    public static class MediaSubType
    {
        public static readonly Guid Avi = new Guid("e436eb88-524f-11ce-9f53-0020af0ba770");
    }

    public interface IBaseFilter
    {
    }

    public interface IFileSinkFilter
    {
    }

    public interface IBasicVideo
    {
    }

    public interface IIdeaWDM
    {
        int Get(int nPropID, int nSize, IntPtr pBuffer);
        int Set(int nPropID, int nLength, IntPtr pString);
    }

    public interface ICaptureGraphBuilder2
    {
        HRESULT SetFiltergraph(object graph);
        HRESULT RenderStream(Guid category, Guid type, IBaseFilter source, IBaseFilter compressor, IBaseFilter renderer);
        HRESULT SetOutputFileName(Guid type, String sFileName, out IBaseFilter mux, out IFileSinkFilter sink);
    }

    public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
    {
        public HRESULT SetFiltergraph(object graph)
        {
            return COMHelper.S_OK;
        }
        public HRESULT RenderStream(Guid category, Guid type, IBaseFilter source, IBaseFilter compressor, IBaseFilter renderer)
        {
            return COMHelper.S_OK;
        }
        public HRESULT SetOutputFileName(Guid type, String sFileName, out IBaseFilter mux, out IFileSinkFilter sink)
        {
            mux = null;
            sink = null;
            return COMHelper.S_OK;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BitmapInfoHeader
    {
        public int Width;
        public int Height;
        public short BitCount;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader
    {
        public BitmapInfoHeader BmiHeader;
    }

    public class AMMediaType
    {
        public IntPtr formatPtr;
    }

    public class DSPin
    {
        public AMMediaType Format;
    }

    public class DSFilter
    {
        public List<DSPin> Pins = new List<DSPin>();
        public DSPin OutputPin
        {
            get { return Pins[0]; }
        }
        public IBaseFilter Value
        {
            get { return null; }
        }
        public object FilterGraph { get; set; }
        public bool IsValid
        {
            get { return true; }
        }
        public bool ReleaseOnDestroy { get; set; }
        public bool HaveProperties
        {
            get { return false; }
        }
        public HRESULT ShowProperties(IntPtr hwndParent)
        {
            return COMHelper.E_FAIL;
        }
        public object QueryInterface(Guid iid)
        {
            return new IdeaWDM();
        }
        public void Dispose()
        {
        }

        class IdeaWDM : IIdeaWDM
        {
            Dictionary<int, String> m_Values = new Dictionary<int, String>();
            public int Get(int nPropID, int nSize, IntPtr pBuffer)
            {
                String sValue;
                m_Values.TryGetValue(nPropID, out sValue);
                byte[] bytes = Encoding.ASCII.GetBytes(sValue ?? "");
                int nCount = Math.Min(bytes.Length, nSize - 1);
                Marshal.Copy(bytes, 0, pBuffer, nCount);
                Marshal.WriteByte(pBuffer, nCount, 0);
                return 0;
            }
            public int Set(int nPropID, int nLength, IntPtr pString)
            {
                m_Values[nPropID] = Marshal.PtrToStringAnsi(pString, nLength);
                return 0;
            }
        }
    }

    public class DSSampleGrabberFilter : DSFilter
    {
        public delegate void SampleEventHandler(DSSampleGrabberFilter _filter, IntPtr _buffer, int _length);
        public SampleEventHandler OnSample;
        public bool OneShot { get; set; }
    }

    public class DSNullRenderer : DSFilter
    {
    }

    public class DSDevice
    {
        public String DevicePath
        {
            get { return @"\\?\pci#ven_1165&dev_0001#0"; }
        }
        public Guid GUID { get; }
        public String Name
        {
            get { return "Video Capture"; }
        }
        public Guid ClassID { get; }
        public IMoniker Value { get; }
        public DSFilter Filter { get; } = CreateCaptureFilter();

        static DSFilter CreateCaptureFilter()
        {
            VideoInfoHeader vi = new VideoInfoHeader();
            vi.BmiHeader.Width = 640;
            vi.BmiHeader.Height = 480;
            vi.BmiHeader.BitCount = 24;
            AMMediaType format = new AMMediaType();
            format.formatPtr = Marshal.AllocHGlobal(Marshal.SizeOf(vi));
            Marshal.StructureToPtr(vi, format.formatPtr, false);
            DSFilter filter = new DSFilter();
            filter.Pins.Add(new DSPin { Format = format });
            return filter;
        }
    }

    public class DSVideoCaptureCategory
    {
        public List<DSDevice> Objects = new List<DSDevice> { new DSDevice() };
    }

    public abstract class DSFilterGraphBase
    {
        protected object m_GraphBuilder;
        protected IBasicVideo m_BasicVideo;
        public Control VideoControl { get; set; }
        public bool IsStopped { get; private set; } = true;
        public event EventHandler OnPlaybackStart;
        public event EventHandler OnPlaybackStop;

        /// <summary>
        /// Builds the graph through OnInitInterfaces; the graph runs only when that succeeds.
        /// </summary>
        public HRESULT Start()
        {
            HRESULT hr = OnInitInterfaces();
            if (COMHelper.SUCCEEDED(hr))
            {
                IsStopped = false;
                OnPlaybackStart?.Invoke(this, EventArgs.Empty);
            }
            return hr;
        }
        public HRESULT Stop()
        {
            HRESULT hr = OnCloseInterfaces();
            if (!IsStopped)
            {
                IsStopped = true;
                OnPlaybackStop?.Invoke(this, EventArgs.Empty);
            }
            return hr;
        }
        public void Dispose()
        {
            if (!IsStopped)
                Stop();
        }
        protected abstract HRESULT OnInitInterfaces();
        protected abstract HRESULT OnCloseInterfaces();
    }
}

namespace IdeaDS
{
    public interface IFileDestSupport
    {
    }
}

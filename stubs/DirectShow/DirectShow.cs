// Stand-in for the DirectShow class library (Windows' capture graph framework and the capture card's
// WDM driver): one capture device with a 640x480, 24-bit output pin. While a started graph runs, the
// device's frames (colour ramps that move with every frame, about 30 a second) reach each sample grabber
// in the graph. DirectShow's own preview renderer and AVI multiplexer/file writer stay plain: they draw
// and write nothing, and SetOutputFileName hands back no multiplexer.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;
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

    [ComImport, Guid("BF87B6E1-8C27-11d0-B3F0-00AA003761C5")]
    public class CaptureGraphBuilder2Class
    {
    }

    /// <summary>
    /// A COM object to the runtime, as the real builder is, so Marshal.FinalReleaseComObject accepts it.
    /// </summary>
    public class CaptureGraphBuilder2 : CaptureGraphBuilder2Class, ICaptureGraphBuilder2
    {
        static CaptureGraphBuilder2()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(Stubs.ComObject.Create);
        }
        /// <summary>
        /// Stores nothing in this stub; the real ICaptureGraphBuilder2 attaches the builder to the
        /// given filter graph.
        /// </summary>
        public HRESULT SetFiltergraph(object graph)
        {
            return COMHelper.S_OK;
        }
        /// <summary>
        /// Connects nothing and always succeeds in this stub, whereas the real RenderStream joins
        /// the source's pin of that category through any compressor to the renderer.
        /// </summary>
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
        object m_FilterGraph;
        /// <summary>
        /// Joining a FilterGraph lists the filter in it; leaving takes it out.
        /// </summary>
        public object FilterGraph
        {
            get { return m_FilterGraph; }
            set
            {
                (m_FilterGraph as FilterGraph)?.Filters.Remove(this);
                m_FilterGraph = value;
                (value as FilterGraph)?.Filters.Add(this);
            }
        }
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

    /// <summary>
    /// The filter graph: while it runs, a thread hands the capture device's frames (rows bottom-up, as
    /// in a DIB) to each sample grabber in the graph.
    /// </summary>
    public class FilterGraph
    {
        internal readonly List<DSFilter> Filters = new List<DSFilter>();
        readonly ManualResetEvent m_evStop = new ManualResetEvent(false);
        Thread m_Thread;

        internal void Run()
        {
            DSFilter device = Filters.Find(f => f.Pins.Count > 0);
            if (device == null)
                return;
            VideoInfoHeader vi = new VideoInfoHeader();
            Marshal.PtrToStructure(device.OutputPin.Format.formatPtr, vi);
            m_Thread = new Thread(() => Stream(vi.BmiHeader));
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        internal void Stop()
        {
            m_evStop.Set();
            m_Thread?.Join();
        }

        void Stream(BitmapInfoHeader format)
        {
            int w = format.Width, h = format.Height, nBytes = format.BitCount / 8;
            byte[] frame = new byte[w * h * nBytes];
            IntPtr buffer = Marshal.AllocHGlobal(frame.Length);
            // The graph's filters stay as they are while it runs.
            List<DSFilter> grabbers = Filters.FindAll(f => f is DSSampleGrabberFilter);
            Stopwatch clock = Stopwatch.StartNew();
            for (int n = 0; ; n++)
            {
                int i = 0;
                for (int y = h - 1; y >= 0; y--)
                    for (int x = 0; x < w; x++, i += nBytes)
                    {
                        frame[i] = (byte)((x + y) / 2 + 8 * n);
                        frame[i + 1] = (byte)(y + 2 * n);
                        frame[i + 2] = (byte)(x + 4 * n);
                    }
                Marshal.Copy(frame, 0, buffer, frame.Length);
                foreach (DSSampleGrabberFilter grabber in grabbers)
                    grabber.OnSample?.Invoke(grabber, buffer, frame.Length);
                if (m_evStop.WaitOne(Math.Max(0, (int)((n + 1) * 1000L / 30 - clock.ElapsedMilliseconds))))
                    break;
            }
            Marshal.FreeHGlobal(buffer);
        }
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
        /// Makes the graph and builds it through OnInitInterfaces; the graph runs only when that succeeds.
        /// </summary>
        public HRESULT Start()
        {
            m_GraphBuilder = new FilterGraph();
            HRESULT hr = OnInitInterfaces();
            if (COMHelper.SUCCEEDED(hr))
            {
                ((FilterGraph)m_GraphBuilder).Run();
                IsStopped = false;
                OnPlaybackStart?.Invoke(this, EventArgs.Empty);
            }
            return hr;
        }
        public HRESULT Stop()
        {
            (m_GraphBuilder as FilterGraph)?.Stop();
            HRESULT hr = OnCloseInterfaces();
            m_GraphBuilder = null;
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

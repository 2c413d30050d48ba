// Stand-in for DirectShowLib (outside library): the DirectShow interfaces the project's code
// calls, as plain C# interfaces (Mono has no COM). Methods return HRESULTs as int: 0 (S_OK) or
// 1 (S_FALSE) for success, a negative value for failure. Only the methods the callers use are
// declared.

using System;

namespace DirectShowLib
{
    public interface IBaseFilter
    {
        /// <summary>IPersist::GetClassID.</summary>
        int GetClassID(out Guid pClassID);

        int EnumPins(out IEnumPins ppEnum);

        int FindPin(string Id, out IPin ppPin);

        int QueryFilterInfo(out FilterInfo pInfo);
    }

    public interface IPin
    {
        int Connect(IPin pReceivePin, AMMediaType pmt);

        int ConnectedTo(out IPin ppPin);

        int QueryPinInfo(out PinInfo pInfo);

        int QueryDirection(out PinDirection pPinDir);

        int EnumMediaTypes(out IEnumMediaTypes ppEnum);
    }

    /// <summary>
    /// The enumerators fill up to cPins entries, set the rest of the array to null, write the
    /// count to pcFetched when it is not IntPtr.Zero, and return S_FALSE when fewer were left.
    /// </summary>
    public interface IEnumPins
    {
        int Next(int cPins, IPin[] ppPins, IntPtr pcFetched);

        int Reset();
    }

    public interface IEnumFilters
    {
        int Next(int cFilters, IBaseFilter[] ppFilter, IntPtr pcFetched);

        int Reset();
    }

    public interface IEnumMediaTypes
    {
        int Next(int cMediaTypes, AMMediaType[] ppMediaTypes, IntPtr pcFetched);

        int Reset();
    }

    public interface IFilterGraph
    {
        int AddFilter(IBaseFilter pFilter, string pName);

        int RemoveFilter(IBaseFilter pFilter);

        int EnumFilters(out IEnumFilters ppEnum);

        int FindFilterByName(string pName, out IBaseFilter ppFilter);

        int ConnectDirect(IPin ppinOut, IPin ppinIn, AMMediaType pmt);
    }

    public interface IGraphBuilder : IFilterGraph
    {
        int Connect(IPin ppinOut, IPin ppinIn);

        int Render(IPin ppinOut);

        int RenderFile(string lpcwstrFile, string lpcwstrPlayList);

        int AddSourceFilter(string lpcwstrFileName, string lpcwstrFilterName, out IBaseFilter ppFilter);
    }

    /// <summary>
    /// No member of the clock is used; it only types IMediaFilter.SetSyncSource.
    /// </summary>
    public interface IReferenceClock
    {
    }

    public interface IMediaFilter
    {
        /// <summary>null runs the graph without a clock (as fast as it can).</summary>
        int SetSyncSource(IReferenceClock pClock);
    }

    public interface IMediaControl
    {
        int Run();

        int Pause();

        int Stop();
    }

    public interface IMediaEvent
    {
        /// <summary>
        /// Takes the next event, waiting up to msTimeout milliseconds (-1: no limit); returns
        /// E_ABORT (0x80004004) when none came in time.
        /// </summary>
        int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout);

        int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2);
    }

    public interface IMediaEventEx : IMediaEvent
    {
    }

    /// <summary>
    /// Times are in 100 ns units.
    /// </summary>
    public interface IMediaSeeking
    {
        int GetDuration(out long pDuration);

        int GetCurrentPosition(out long pCurrent);

        int SetPositions(DsLong pCurrent, AMSeekingSeekingFlags dwCurrentFlags, DsLong pStop, AMSeekingSeekingFlags dwStopFlags);
    }

    public interface IVideoWindow
    {
        int put_Owner(IntPtr Owner);

        int put_WindowStyle(WindowStyle WindowStyle);

        int SetWindowPosition(int Left, int Top, int Width, int Height);

        int put_Visible(OABool Visible);

        int put_MessageDrain(IntPtr Drain);
    }

    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IGraphBuilder pfg);

        /// <summary>
        /// MediaSubType.Asf adds an ASF writer (ppf and ppSink are that writer);
        /// MediaSubType.Avi adds an AVI mux (ppf) followed by a file writer (ppSink).
        /// </summary>
        int SetOutputFileName(Guid pType, string lpstrFile, out IBaseFilter ppf, out IFileSinkFilter ppSink);
    }

    public interface IFileSourceFilter
    {
        int Load(string pszFileName, AMMediaType pmt);
    }

    public interface IFileSinkFilter
    {
        int SetFileName(string pszFileName, AMMediaType pmt);
    }

    public interface IConfigAsfWriter
    {
        /// <summary>
        /// pProfile is a WindowsMediaLib IWMProfile, typed object so that this assembly does not
        /// depend on WindowsMediaLib.
        /// </summary>
        int ConfigureFilterUsingProfile(object pProfile);

        int ConfigureFilterUsingProfileGuid(Guid guidProfile);
    }

    public interface IConfigAviMux
    {
        int SetOutputCompatibilityIndex(bool fOldIndex);

        int GetOutputCompatibilityIndex(out bool pfOldIndex);
    }

    public interface IConfigInterleaving
    {
        int put_Mode(InterleavingMode mode);
    }

    /// <summary>
    /// The stand-in filters do not offer property pages, so they do not implement this.
    /// </summary>
    public interface ISpecifyPropertyPages
    {
        int GetPages(out DsCAUUID pPages);
    }

    public interface IRegisterServiceProvider
    {
        int RegisterService(Guid guidService, object pUnkObject);
    }
}

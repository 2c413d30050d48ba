/*
 * Extends the graph converter for filter graphs built around a few specific filters. When asked,
 * it adds an AC3 filter to the loaded graph. It opens property pages only for filters whose class
 * ID matches the ffdshow, lame or ac3filter GUIDs. It also writes a Title entry through the AVI
 * mux's media property bag. The base class drives the sequence and calls these overrides at fixed
 * points.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Wellenor.Common;
using DirectShowLib;
using DirectShowLib.DES;
using DirectShowLib.Utils;
using MediaType=DirectShowLib.MediaType;
using zaltaNia.DvrmsToolbox.Shared;

namespace zaltania.AdvancedActions
{
	public class FfdshowConvertor: GraphConvertor
	{
	    public bool AddAc3Filter
        {
            get { return _addAc3Filter; }
            set { _addAc3Filter = value; }
        }

	    /// <summary>
	    /// Read by AddAdditionalFilters and false unless set, so the AC3 filter is added only on
	    /// request.
	    /// </summary>
	    private bool _addAc3Filter;
		/// <summary>
		/// Compared against the class IDs that GetClassID reports for filters in the graph.
		/// </summary>
		protected Guid ffdshow = new Guid(AAShared.FFDSHOW_GUID);
		protected Guid avimux = new Guid(AAShared.AVIMUX_GUID);
        protected Guid ac3filter = new Guid(AAShared.AC3FILTER_GUID);
        protected Guid lame = new Guid(AAShared.LAME_GUID);


	    public FfdshowConvertor(string inputFile, string outputFile):base(inputFile,outputFile)
		{
            // Runs after the base constructor, so a missing input file throws
            // FileNotFoundException once the base has already run.
            if(!File.Exists(inputFile)) throw new FileNotFoundException("File not found",inputFile);
		}

        public FfdshowConvertor(string GraphPath) : base(GraphPath)
        {
        }

        protected override void AddAdditionalFilters(DisposalCleanup dc, IGraphBuilder graph)
        {
            base.AddAdditionalFilters(dc, graph);
            if (AddAc3Filter)
            {
                try
                {
                    var ac3Flt = FilterGraphTools.AddFilterFromClsid(graph, ac3filter, "AC3 Filter");
                    dc.Add(ac3Flt);
                }
                catch (Exception exc)
                {
                    // A failure to create the filter is logged and swallowed, so the conversion
                    // goes on with the graph as loaded.
                    lows.Info("Error adding Ac3 Filter: {0}", exc.Message);
                }
            }
        }

        protected override void SetFilterProperties(DisposalCleanup dc,IBaseFilter bFilter)
        {
            int hr = bFilter.GetClassID(out var gFilterGuid);
            DsError.ThrowExceptionForHR(hr);
            // Filters of any other class are skipped and get no property pages.
            if(gFilterGuid == ffdshow || gFilterGuid == lame || gFilterGuid == ac3filter) base.SetFilterProperties(dc,bFilter);
        }

        protected override void SetFilterValues(DisposalCleanup dc, IBaseFilter bFilter)
        {
            int hr = bFilter.GetClassID(out var gFilterGuid);
            DsError.ThrowExceptionForHR(hr);
            if (gFilterGuid == avimux)
            {
                var imuxPrp = bFilter as IPersistMediaPropertyBag;
                if (imuxPrp != null)
                {
                    // The bag is tracked by dc, so it is released together with the other graph
                    // objects when the base using block ends.
                    IMediaPropertyBag pb = (IMediaPropertyBag) new MediaPropertyBag();
                    dc.Add(pb);
                    object pVar = "The Title";
                    pb.Write("Title", ref pVar);
                    imuxPrp.Save(pb, true, true);
                }
            }
        }
    }
}

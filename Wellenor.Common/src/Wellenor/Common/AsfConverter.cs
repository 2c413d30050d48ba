/*
 * Converts an input media file to an ASF file by building a DirectShow graph whose sink is the ASF
 * writer filter. The writer is configured either from a profile file on disk or from a profile
 * GUID; the two properties exclude each other, and with neither set this code leaves the writer
 * unconfigured. DoWork assembles the graph, renders the input into it and hands off to RunGraph.
 * The COM objects it creates are added to DisposalCleanup rather than released here.
 */
using System;

using DirectShowLib;
using WindowsMediaLib;

using System.IO;
using System.Runtime.InteropServices;

namespace Wellenor.Common
{
    public abstract class AsfConverter : FileConverter
    {
        /// <summary>
        /// The null checks run only after the base constructor has already received both paths.
        /// </summary>
        protected AsfConverter(string input, string output)
            : base(input, output)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            if (output == null)
            {
                throw new ArgumentNullException("output");
            }
        }

        protected AsfConverter(string input, string output, string prxPath)
            : this(input, output)
        {
            ProfilePath = prxPath;
        }

        /// <summary>
        /// Setting a non-null path clears ProfileId, and setting a non-empty GUID clears the path,
        /// so at most one of them is set. Example: ProfilePath = "a.prx" then ProfileId = G leaves
        /// the path null and the id G; setting ProfilePath = null afterwards keeps G.
        /// </summary>
        public string ProfilePath
        {
            get
            {
                return _profilePath;
            }
            set
            {
                _profilePath = value;
                if (_profilePath != null)
                {
                    _profileId = Guid.Empty;
                }
            }
        }

        public Guid ProfileId
        {
            get
            {
                return _profileId;
            }
            set
            {
                _profileId = value;
                if (!_profileId.Equals(Guid.Empty))
                {
                    _profilePath = null;
                }
            }
        }

        protected override object DoWork()
        {
            int hr;

            // Create DirectShow's capture graph builder
            ICaptureGraphBuilder2 graphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            DisposalCleanup.Add(graphBuilder);
            {
                // Make a new filter graph
                IFilterGraph graph = (IFilterGraph)new FilterGraph();
                DisposalCleanup.Add(graph);

                // Get the graph builder interface of the filter graph
                IGraphBuilder gb = graph as IGraphBuilder;

                // Link the CaptureGraphBuilder to the filter graph
                hr = graphBuilder.SetFiltergraph(gb);

                // Allow us to look at this graph in the Rot
                using (DsROTEntry rot = new DsROTEntry(graph))
                {
                    IBaseFilter filter;
                    IFileSinkFilter fileSink;
                    // With the ASF subtype this adds the ASF writer to the graph and returns it as
                    // filter, which the profile below is applied to and which RunGraph receives.
                    hr = graphBuilder.SetOutputFileName(
                        MediaSubType.Asf,
                        OutputFilePath,
                        out filter,
                        out fileSink
                        );
                    DsError.ThrowExceptionForHR(hr);
                    DisposalCleanup.Add(filter);

                    // Specify the profile to use
                    IConfigAsfWriter filterConfig = filter as IConfigAsfWriter;

                    IWMProfileManager profileManager;
                    hr = WMUtils.WMCreateProfileManager(out profileManager);
                    DsError.ThrowExceptionForHR(hr);
                    DisposalCleanup.Add(profileManager);

                    IWMProfile profile = null;
                    // File.Exists returns false for a null or missing path, so the GUID branch is
                    // taken only when nothing exists at ProfilePath.
                    if (File.Exists(_profilePath))
                    {
                        string contents;
                        using (StreamReader stream = new StreamReader(File.OpenRead(_profilePath)))
                        {
                            contents = stream.ReadToEnd();
                        }
                        
                        hr = profileManager.LoadProfileByData(contents, out profile);
                        DsError.ThrowExceptionForHR(hr);
                        DisposalCleanup.Add(profile);

                        hr = filterConfig.ConfigureFilterUsingProfile(profile);
                        DsError.ThrowExceptionForHR(hr);
                    }
                    else if (!_profileId.Equals(Guid.Empty))
                    {
                        hr = filterConfig.ConfigureFilterUsingProfileGuid(_profileId);
                        DsError.ThrowExceptionForHR(hr);
                    }

                    // Load the source file into the graph
                    hr = gb.RenderFile(InputFilePath, null);
                    DsError.ThrowExceptionForHR(hr);

                    RunGraph(gb, filter, CompleteBehaviour.UseStatus);
                }
            }

            // DoWork yields no result object; its output is the file written at OutputFilePath.
            return null;
        }

        private string _profilePath;
        private Guid _profileId;
    }
}

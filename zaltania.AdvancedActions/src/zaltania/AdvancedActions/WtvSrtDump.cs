/*
 * Builds and runs a DirectShow graph that writes captions from a .wtv file into an SRT file.
 * DoWork adds the input as a source filter and connects its output pin of a given media type to
 * the filter added under the name Decrypt. It then connects that filter's first output to a writer
 * loaded through URCOMLoader by AAShared.SRTWriter, points the writer at the output path and runs
 * the graph through the base class. Pins and filters are released in finally whether or not a step
 * failed. The graph, its running object table entry and the loader are fields released in Dispose.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using DirectShowLib;
using DirectShowLib.Utils;
using Wellenor.Common;
using Wellenor.Plugins;
using zaltaNia.DvrmsToolbox.Shared;
using System.Security.AccessControl;
using System.Security.Principal;

namespace zaltania.AdvancedActions
{
	public class WtvSrtDump : pConverter
	{
		/// <summary>
		/// Guards Dispose so the graph, table entry and loader are released only once.
		/// </summary>
		private bool disposed;
		private IGraphBuilder graph = null;
		private DsROTEntry rot = null;
		/// <summary>
		/// Held for the instance's lifetime because it loads the writer filter; released in
		/// Dispose.
		/// </summary>
		URCOMLoader loader = new URCOMLoader();

		public WtvSrtDump(string inputFile, string outputFile)
			: base(inputFile, outputFile)
		{
			// The existence check runs after the base constructor has already taken both paths.
			if (!File.Exists(inputFile))
			{
				throw new FileNotFoundException("File not found", inputFile);
			}
		}

		protected override object DoWork()
		{
			IBaseFilter source = null;
			IPin sourceDecrypt = null;
			IPin writerInput = null;
			IPin decryptOutput = null;
			IPin decryptInput = null;
			IBaseFilter decrypt = null;
			IBaseFilter writer = null;
			try
			{
				//Create FilterGraph
				this.graph = (IGraphBuilder)new FilterGraph();
				// Registers the graph in the running object table while the instance lives;
				// removed in Dispose.
				this.rot = new DsROTEntry(this.graph);
				//Add Source
				int hr = this.graph.AddSourceFilter(this.InputFilePath, "Source", out source);
				// Each HRESULT is checked so a failed step throws, and the finally block still
				// releases what was obtained.
				DsError.ThrowExceptionForHR(hr);
				//Add Decrypt
				decrypt = FilterGraphTools.AddFilterByDevicePath(this.graph, "@device:sw:{4A56AF32-C21F-11DB-96FA-005056C00008}\\PBDA DTFilter", "Decrypt");
				// The source's output pin is chosen by major type with a null subtype.
				sourceDecrypt = FilterGraphTools.FindPinByMediaType(source, PinDirection.Output, new Guid("{B88B8A89-B049-4C80-ADCF-5898985E22C1}"), MediaSubType.Null);
				decryptInput = DsFindPin.ByDirection(decrypt, PinDirection.Input, 0);
				hr = this.graph.ConnectDirect(sourceDecrypt, decryptInput, null);
				DsError.ThrowExceptionForHR(hr);

				writer = this.loader.LoadFilter(AAShared.SRTWriter, this.graph);
				if (writer == null) throw new ApplicationException("SRTWriter Filter not registered");

				decryptOutput = DsFindPin.ByDirection(decrypt, PinDirection.Output, 0);
				writerInput = DsFindPin.ByDirection(writer, PinDirection.Input, 0);
				hr = this.graph.ConnectDirect(decryptOutput, writerInput, null);
				DsError.ThrowExceptionForHR(hr);
				// The writer must implement IFileSinkFilter; otherwise this cast throws
				// InvalidCastException.
				IFileSinkFilter sink = (IFileSinkFilter)writer;
				hr = sink.SetFileName(this.OutputFilePath, null);
				DsError.ThrowExceptionForHR(hr);
				this.RunGraph(graph, CompleteBehaviour.Nothing);
				return null;
			}
			finally
			{
				// Only local filter and pin references are released here; the graph itself is left
				// for Dispose.
				if (source != null)
				{
					Marshal.ReleaseComObject(source);
				}
				if (writerInput != null)
				{
					Marshal.ReleaseComObject(writerInput);
				}
				if (sourceDecrypt != null)
				{
					Marshal.ReleaseComObject(sourceDecrypt);
				}
				if (decryptOutput != null)
				{
					Marshal.ReleaseComObject(decryptOutput);
				}
				if (decryptInput != null)
				{
					Marshal.ReleaseComObject(decryptInput);
				}
				if (decrypt != null)
				{
					Marshal.ReleaseComObject(decrypt);
				}
				if (writer != null)
				{
					Marshal.ReleaseComObject(writer);
				}
			}
		}

		/// <summary>
		/// Acts only when disposing is true and only once: the table entry goes first, then the
		/// loader, then the graph; exceptions from releasing the graph are ignored.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!disposed)
				{
					if (this.rot != null)
					{
						this.rot.Dispose();
					}
					if(this.loader != null)
					{
						this.loader.Dispose();
					}
					try
					{
						if (this.graph != null)
							Marshal.ReleaseComObject(this.graph);
					}
					catch (Exception) { }
				}

				disposed = true;
			}
		}
	}
}

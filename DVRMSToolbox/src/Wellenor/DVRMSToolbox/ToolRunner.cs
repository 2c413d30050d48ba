/*
 * Acts as a command-line batch runner. It parses switches, checks the processing and working
 * directories, checks the output directory when /od is given, and sets its own process priority.
 * It then starts DVRMStoMPEG.exe once for each file in the processing directory whose extension
 * passes the filter. Each child gets the input path, an output path with the same file name in the
 * output directory, the numeric priority and an optional action. The exit code is driven by the
 * completion events of those child runs.
 */
using System;
using System.IO;
using System.Diagnostics;
using Wellenor.Common;
using System.Collections.Generic;
using Wellenor.Common.DVRMSFileWatcher;
using Process = System.Diagnostics.Process;

namespace Wellenor.DVRMSToolbox
{
    internal class ToolRunner
    {


        /// <summary>
        /// Sets the help layout: option names start at column 2 and descriptions at column 21.
        /// </summary>
        public const int L_HELP_LINE_COL_1 = 2;
        public const int L_HELP_LINE_COL_2 = 21;

        private const string PROCESSED_FILES_LOG = "ProcessedFiles.log";            

        public static void OutputHelpLineParameter(string sParameter, string sDescription)
        {
            OutputHelpLine(sParameter, L_HELP_LINE_COL_1, sDescription, L_HELP_LINE_COL_2);
        }

        /// <summary>
        /// Writes sItem after iItemColumn spaces, then sValue starting at iValueColumn, wrapping at
        /// the last space before the 78-character limit and indenting continuation lines to
        /// iValueColumn. If the item already reaches the value column, the value starts one space
        /// after it. With columns 2 and 21, maxLength is 57, so a 100-character description breaks
        /// at its last space within the first 58 characters, and the rest goes on a padded second
        /// line.
        /// </summary>
        public static void OutputHelpLine(string sItem, int iItemColumn, string sValue, int iValueColumn)
        {
            string sLine, sPart;
            string sPadding = new string(' ', iItemColumn);
            sLine = sPadding + sItem;
            int iPos = sLine.Length;
            if (iValueColumn < iPos)
            {
                iValueColumn = iPos + 1;
            }
            sPadding = new string(' ', iValueColumn - iPos);
            int maxLength = 78 - iValueColumn;
            while (sValue.Length > maxLength)
            {
                // Searches backward from index maxLength+1 for the break point, so the kept chunk
                // is at most maxLength+1 characters before trimming.
                iPos = sValue.LastIndexOf(" ", maxLength + 1);
                sPart = sValue.Substring(0, iPos).Trim();
                sValue = sValue.Substring(iPos).Trim();
                if (sPart.Length > 0)
                {
                    sLine = sLine + sPadding + sPart + "\n";
                }
                // After the first chunk, sLine ends with a newline, so later chunks need the full
                // value-column indent.
                sPadding = new string(' ', iValueColumn);
            }
            sValue = sValue.Trim();
            // A value that trims to empty adds no newline, leaving the item line unterminated.
            if (sValue.Length > 0)
            {
                sLine = sLine + sPadding + sValue + "\n";
            }
            Console.Write(sLine);
        }

        [STAThread]
        static int Main(string[] args)
        {
            // Starts at 1, so help output, an early exception and a run with no matching files all
            // return failure; only a completion event can set it to 0.
            int exitCode = 1;                           
            bool failed = false;
            string profile = string.Empty;
            string ext = string.Empty;

            try
            {
                CommandLine cl = new CommandLine(args);
                // Display help, if none of the parameters are specified or question mark is notated
                if (cl.Length == 0 || cl.Exists("/?") || cl.Exists("/help"))
                {
                    OutputHelpString("Given a specified Processing Directory (/pd); this tool will run through all of the DVR-MS files in that directory and apply defined processing conditions.");
                    return exitCode;
                }

                // Working Directory Parameters if not specified, will become the current directory
                string wd;
                // A given /wd is resolved through MapPath; otherwise the current directory is
                // used.
                if (!cl.Value(out wd, "/wd"))
                {
                    wd = lows.CurrentDirectory;
                }
                else 
                {
                    wd = lows.MapPath(wd);
                }
        
                string processDir = cl.Value("/pd");                
                string outputDir = cl.Value("/od");
                string priority = cl.Value("/p");

                // Valid Directory Paths
                lows.DirectoryExists(processDir, "Processing Directory (/pd) must be specified.");                
                lows.DirectoryExists(wd, "Working directory /wd");


                // If the Ouput Directory wasn't specified use the processDir as output directory.
                // If specified, make sure it exists.
                if (cl.Value(out outputDir, "/od"))
                {
                    lows.DirectoryExists(outputDir, "Output Directory (/od) must be specified.");
                }
                else
                {
                    outputDir = processDir;
                }

                lows.GetProfiles();
                lows.GetConditions();                

                string processedFilesPath = Path.Combine(lows.AppPath, PROCESSED_FILES_LOG);                                                

                ProcessPriorityClass pClass;
                // A numeric /p is cast straight to ProcessPriorityClass, so /p=32 gives Normal. A
                // value outside the Int16 range throws OverflowException, which the outer catch
                // prints. Without /p, the saved default priority is used.
                if (priority != string.Empty)
                {
                    pClass = (ProcessPriorityClass)Convert.ToInt16(priority);
                }
                else
                {
                    Settings set = new Settings();
                    pClass = set.DefaultPriority;                    
                }

                // A failure to set priority is logged and ignored, and the run continues at the
                // current priority.
                try
                {
                    lows.Info(string.Format("Setting Priority = {0}", Enum.GetName(typeof(ProcessPriorityClass), pClass)));
                    Process.GetCurrentProcess().PriorityClass = pClass;
                }
                catch
                {
                    lows.Info( "Setting Priority Failed");
                }

                string action = cl.Value("/act");                

                FWSettings fws = new FWSettings();
                List<string> filter = new List<string>();
               
                if (cl.Value( out ext, "/ext"))
                {
                    lows.Info("Use custom ext: {0} to select files", ext);
                    filter.Add(ext);
                }
                else
                {                         
                    // Without /ext, the watcher filter string is split on ";" and "," with empty
                    // entries dropped, so ".dvr-ms;.wtv," gives two entries. Matching below is an
                    // exact, case-sensitive List.Contains against Path.GetExtension, which
                    // includes the leading dot.
                    filter.AddRange(fws.WatchFilter.Split(new string[] { ";", "," }, StringSplitOptions.RemoveEmptyEntries) );                                    
                }
                                
                // Go through all the files in the directory                
                foreach (string file in Directory.GetFiles(processDir))
                {
                    // If the file is one of the approved extensions
                    if (filter.Contains(Path.GetExtension(file)))
                    {
                        lows.Info(string.Format("FileName = {0}", file));
                        string cmdLine = string.Empty;
                        if (action != string.Empty)
                        {
                            // With Normal priority the switch becomes /p=32. The output path keeps
                            // the input file name, so when /od is omitted it equals the input
                            // path.
                            cmdLine = string.Format("/if=\"{0}\" /of=\"{1}\" /p={2} /act=\"{3}\"",file,Path.Combine(outputDir,Path.GetFileName(file)),Convert.ToInt32(pClass),action);   
                        }
                        else
                        {
                            cmdLine = string.Format("/if=\"{0}\" /of=\"{1}\" /p={2}", file, Path.Combine(outputDir, Path.GetFileName(file)), Convert.ToInt32(pClass));   
                        }
                                                
                        AsyncProcess proc = new AsyncProcess( Path.Combine(lows.AppPath,"DVRMStoMPEG.exe"),cmdLine);
                        proc.ProgressChanged += (sender, e) => lows.Info(e.Status); 
                        // The handler writes captured locals: once any run reports an error,
                        // failed stays true and exitCode stays 1 for every later completion.
                        proc.ProcessComplete += (sender, e) =>
                                                     {                                                         
                                                         lows.Info(e.Result.ToString());
                                                         failed = failed || e.Error != null;
                                                         exitCode = (failed ? 1 : 0);
                                                     };
                        proc.Run();
                    }    
                }                                                                    
            }
            catch (Exception ex)
            {
                Console.WriteLine("\n\n" + ex.ToString() + "\n\n");                                
            }
            return exitCode;
        }
        /// <summary>
        /// Prints the description and the entry assembly version, then a usage line whose switch
        /// list starts one column after the program name, then the three directory options. Any
        /// failure is rethrown wrapped in a new Exception.
        /// </summary>
        internal static void OutputHelpString(string sDescription)
        {
            try
            {
                string sAppName = AppDomain.CurrentDomain.FriendlyName;
                Console.WriteLine(sDescription + "\nv" + System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString());
                OutputHelpLine(sAppName,
                               0,    
                               "/wd= /gf= /od= /pd=",                      
                               sAppName.Length + 1);
                Console.WriteLine();                
                OutputHelpLineParameter("/wd= [optional]", "Specifies the working directory for all the parameters that do not have a directory set, defaults to the current directory");
                OutputHelpLineParameter("/od= [optional]", "Specfies the directory location where files will be output, defaults to directory specified in /pd");              
                OutputHelpLineParameter("/pd= ", "Specfies the directory which will be scaned to run processing conditions against");                
                Console.WriteLine();
                Console.WriteLine();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to create help string", ex);
            }
        }
    }
}

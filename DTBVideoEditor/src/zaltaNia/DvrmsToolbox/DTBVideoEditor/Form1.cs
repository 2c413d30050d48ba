/*
 * Main editor window. The user opens a video and plays it through a DxPlay player drawn into
 * plViewer. Cut spans are marked in a grid, and the file is then converted with settings gathered
 * from the tabs below the player. The comms list of {start, end} second pairs is the shared state:
 * file load, btnAdd and grid edits change it, DrawVideoBar paints it, btnSaveSpan writes it to
 * edlFile, and btnConvert hands it to a VideoConverter. Form1_Load fills the combos and filter
 * boxes that LoadFile and ConfigureConverter read, so it has to run before either of them.
 * Preferences are saved in vSett each time a conversion starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using zaltaNia.DvrmsToolbox.Shared;

using System.IO;
using DirectShowLib;
using DirectShowLib.Utils;

namespace zaltaNia.DvrmsToolbox.DTBVideoEditor
{
    public partial class Form1 : Form
    {
        #region Variable declarations
        /// <summary>
        /// Player lifecycle as this form tracks it. LoadFile sets Stopped once a player is built,
        /// m_play_StopPlay sets Stopped again, and closing a file through tbFileName_DoubleClick
        /// resets it to Uninit.
        /// </summary>
        private enum State
        {
            Uninit,
            Stopped,
            Paused,
            Playing
        }

        State m_State = State.Uninit;
        /// <summary>
        /// The one player for the loaded file, or null when no file is open. Every play, pause and
        /// seek handler checks for null before using it. It is disposed and set to null when
        /// another file is opened, and again in Dispose.
        /// </summary>
        DxPlay m_play;
        /// <summary>
        /// Length of the loaded file in seconds, read from the player once in LoadFile.
        /// DrawVideoBar and pictBoxVideo_MouseClick use it to map between seconds and pixels. It is
        /// 0 until a file has loaded.
        /// </summary>
        double duration = 0;
        /// <summary>
        /// Path the cut list for the current file is read from and written to, taken from
        /// Commercials.GetCommercialsFilename in LoadFile.
        /// </summary>
        private string edlFile = String.Empty;
        /// <summary>
        /// Cut spans as two-element arrays {start, end} in seconds. The grid's event handlers match
        /// rows to entries by index, so the list's order must match the grid's row order.
        /// SetupDataSource rebuilds the grid from this list after every sort for that reason.
        /// </summary>
        private List<double[]> comms = new List<double[]>();
        /// <summary>
        /// Supplies the input and output dialog filters and the install folder used to find prx
        /// files.
        /// </summary>
        Wellenor.Common.Settings sett = new Wellenor.Common.Settings();
        /// <summary>
        /// Preferred filters as entries each ending in ";", for example "A;B;". LoadFile builds the
        /// playback list, and ConfigureConverter rebuilds it for conversion.
        /// </summary>
        StringBuilder sbFilters = new StringBuilder();
        /// <summary>
        /// Streams of the loaded file, read by index from 0 to Count - 1. It is null until a file
        /// has loaded.
        /// </summary>
        Dictionary<int, StreamInfo> mt;
        /// <summary>
        /// Saved preferences. The constructor upgrades them, Form1_Load copies them into the
        /// controls, and btnConvert writes the controls back and saves.
        /// </summary>
        VESettings vSett = new VESettings();
        /// <summary>
        /// Audio format found in the source by LoadFile. btnConvert uses it so that a source
        /// already in the container's required format passes the container check. With several
        /// audio streams, the last one that sets it wins.
        /// </summary>
        zaltania.AdvancedActions.AudioFormat currentAudio;
        /// <summary>
        /// Video format found in the source by LoadFile, used like currentAudio for the MP4 and MPG
        /// container checks. It stays None when no stream matches.
        /// </summary>
        zaltania.AdvancedActions.VideoFormat currentVideo = zaltania.AdvancedActions.VideoFormat.None;
        /// <summary>
        /// Creates encoder filter instances in Form1_Load so their current settings can be read.
        /// Dispose releases it inside a try that swallows any error.
        /// </summary>
        URCOMLoader filterLoader = new URCOMLoader();
        #endregion

        /// <summary>
        /// Any exception during setup is shown in a message box and then swallowed, so the form can
        /// still open partly initialised.
        /// </summary>
        public Form1(string[] args)
        {
            try
            {
                InitializeComponent();

                //If a file was passed on the command line, load it once Form1_Load has read the
                //saved filter preferences and formats.
                if (args.Length > 0 && File.Exists(args[0]))
                {
                    Load += delegate { LoadFile(args[0]); };
                }

                //If the app has been upgraded, upgrade the settings
                if (vSett.NeedsUpgrade)
                {
                    // Clearing the flag and saving straight away keeps the upgrade from running
                    // again on the next start.
                    vSett.Upgrade();
                    vSett.NeedsUpgrade = false;
                    vSett.Save();
                }

                // Appends the entry assembly's version in parentheses to the title set by the
                // designer.
                this.Text += " (" + Assembly.GetEntryAssembly().GetName().Version.ToString() + ")";
            }
            catch (Exception ex)
            {
                ErrorMessage("Load: {0}", ex.Message);
            }
        }

        #region Macroscopic Functions
        /// <summary>
        /// Set up the data source for the commercial control
        /// </summary>
        private void SetupDataSource()
        {
            // Builds a fresh two-column table from comms and binds it, so the grid shows comms in
            // its current order. The grid's Start and End columns bind to these names through
            // DataPropertyName. An empty comms gives an empty table.
            DataTable dt = new DataTable("Commercials");
            dt.Columns.Add("Start",typeof(double));
            dt.Columns.Add("End", typeof(double));
                 
            for (int i = 0; i < comms.Count; i++)
            {
                DataRow row = dt.NewRow();
                row[0] = comms[i][0];
                row[1] = comms[i][1];
                dt.Rows.Add(row);
            }

            // Marks every row as unchanged, so the new table starts with no pending edits.
            dt.AcceptChanges();
            bsCommercials.DataSource = dt;
        }

        /// <summary>
        /// Load the specified file and close the previous one.  Initializes all the "plumbing", 
        /// reads the existing commercial list and loads the video.
        /// </summary>
        /// <param name="videoFile">Path to the new file to load</param>
        private void LoadFile(string videoFile)
        {
            // Opens a file in three stages. It probes the file's streams to choose preferred
            // decoders and record the source formats, builds the player, and loads any saved cut
            // list. Finally it paints the bar and shows the duration.
            tbFileName.Text = videoFile;

            //Setup the default OutFile value if necessary
            if (string.IsNullOrEmpty(txtOutFile.Text))
            {
                // With no saved output folder, the default output path is the input path itself.
                // FixExtension then swaps in the container's extension, so "show.wtv" with
                // container MKV becomes "show.mkv". If both extensions are the same, the names
                // stay equal and btnConvert refuses to run until the output name is changed.
                if (string.IsNullOrEmpty(vSett.OutputFolder))
                {
                    txtOutFile.Text = videoFile;
                }
                else
                {
                    txtOutFile.Text = Path.Combine(vSett.OutputFolder, Path.GetFileName(videoFile));
                }

                FixExtension();
            }

            //Grab the media types
            currentAudio = zaltania.AdvancedActions.AudioFormat.None;
            currentVideo = zaltania.AdvancedActions.VideoFormat.None;

            // Files accepted by ValidateSbeFile have their streams read through GetFileInfoDS.
            // Every other file goes through GetFileInfoMI.
            if (Wellenor.Common.BaseSettings.ValidateSbeFile(tbFileName.Text, false))
            {
                mt = FileInformation.GetFileInfoDS(tbFileName.Text).MediaTypes;
            }
            else
            {
                mt = FileInformation.GetFileInfoMI(tbFileName.Text);
            }
            // Starting a new builder keeps filters chosen for the previous file out of this one's
            // list.
            sbFilters = new StringBuilder();

            // The caption option stays disabled unless the loop below finds a subtitle stream.
            chkSRT.Enabled = false;

            // For each stream, picks a preferred filter from the Preferred Filters tab by
            // SimpleType and records the source format. AC-3 audio does both: it adds the
            // txtAC3Filter text and sets currentAudio to AC3. DTS and FLAC only add a filter. AAC,
            // MP3, WMA and MPEG only set the format.
            for (int i = 0; i < mt.Count; i++)
            {
                string flt = string.Empty;

                if (mt[i].MediaType == MediaType.Audio)
                {
                    switch (mt[i].SimpleType)
                    {
                        case "AC-3":
                            flt = txtAC3Filter.Text;
                            currentAudio = zaltania.AdvancedActions.AudioFormat.AC3;
                            break;
                        case "DTS":
                            flt = txtDTSFilter.Text;
                            break;
                        case "FLAC":
                            flt = txtFLACFilter.Text;
                            break;
                        case "AAC":
                            currentAudio = zaltania.AdvancedActions.AudioFormat.AAC;
                            break;
                        case "MP3":
                            currentAudio = zaltania.AdvancedActions.AudioFormat.MP3;
                            break;
                        case "WMA":
                            currentAudio = zaltania.AdvancedActions.AudioFormat.WMA;
                            break;
                        case "MPEG":
                            currentAudio = zaltania.AdvancedActions.AudioFormat.MPEG;
                            break;
                    }
                }
                else if (mt[i].MediaType == MediaType.Video && !Wellenor.Common.BaseSettings.ValidateDvrmsFile(tbFileName.Text, false))
                {
                    switch (mt[i].SimpleType)
                    {
                        case "MPEG":
                            currentVideo = zaltania.AdvancedActions.VideoFormat.Mpeg;
                            break;
                        case "MPEG Video":
                            flt = txtMPEGFilter.Text;
                            currentVideo = zaltania.AdvancedActions.VideoFormat.Mpeg;
                            break;
                        case "AVC":
                            flt = txtH264Filter.Text;
                            currentVideo = zaltania.AdvancedActions.VideoFormat.x264;
                            break;
                        case "VC-1":
                            flt = txtVC1Filter.Text;
                            break;
                        case "MPEG-4 Visual":
                            currentVideo = zaltania.AdvancedActions.VideoFormat.Xvid;
                            break;
                    }
                }
                else if (mt[i].MediaType == MediaType.Stream)
                {
                    // Container streams pick the preferred source or splitter entered for MPEG-PS,
                    // MPEG-TS or Matroska.
                    switch (mt[i].SimpleType)
                    {
                        case "MPEG-PS":
                            flt = txtMPEGPSFilter.Text;
                            break;
                        case "MPEG-TS":
                            flt = txtMPEGTSFilter.Text;
                            break;
                        case "Matroska":
                            flt = txtMKVFilter.Text;
                            break;
                    }

                }
                else if (mt[i].MediaType == MediaType.Subtitle)
                {
                    chkSRT.Enabled = true;
                }

                // An empty filter box adds nothing, so only the types the user filled in reach the
                // player.
                if (!string.IsNullOrEmpty(flt))
                {
                    sbFilters.AppendFormat("{0};", flt);
                }
            }

            // For SBE files, the decoder named by MC.VideoDecoder is appended after the per-stream
            // entries.
            if (Wellenor.Common.BaseSettings.ValidateSbeFile(tbFileName.Text))
            {
                sbFilters.AppendFormat("{0};", MC.VideoDecoder);
            }
            
            // A player is built only when none exists. tbFileName_DoubleClick disposes the old one
            // before calling here. If a player is still present, only the fields set above change
            // and the shown video stays the same.
            if (m_play == null)
            {
                try
                {
                    // The player renders into plViewer and is given the semicolon-separated
                    // preferred filter list built above.
                    m_play = new DxPlay(plViewer, videoFile, sbFilters.ToString());
                    m_play.StopPlay += new DxPlay.DxPlayEvent(m_play_StopPlay);
                    m_State = State.Stopped;
                    // The cut list path depends on the video path, so a saved list is picked up
                    // again whenever the same file is reopened.
                    edlFile = Commercials.GetCommercialsFilename(videoFile, true);

                    //Read any existing commercial markers
                    if (File.Exists(edlFile))
                    {
                        comms = Commercials.ReadCommercials(edlFile);
                        // The grid is rebuilt only when a saved list exists. Otherwise it keeps
                        // whatever binding it had, which is null after closing the previous file.
                        SetupDataSource();
                    }

                    //Play
                    m_play.Pause();
                    // The calls end with the player paused after it has been started once.
                    // Duration is read only after that.
                    m_play.Start();
                    m_play.Pause();
                    duration = m_play.Duration;

                    DrawVideoBar();

                    TimeSpan ts = TimeSpan.FromSeconds(duration);
                    // Shows the position as 0 and the length to three decimals, for example "0.000
                    // / 3600.000" for a one-hour file.
                    lblDuration.Text = string.Format("0.000 / {0:0.000}", ts.TotalSeconds);
                    // Starts the position display. timer1_Tick turns the timer off again once
                    // m_play is null.
                    timer1.Enabled = true;
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // A COMException thrown by the DxPlay constructor leaves m_play null. One
                    // thrown later leaves the partly set-up player assigned. Exceptions of other
                    // types are not caught here and reach the caller.
                    MessageBox.Show("Failed to open file: " + ex.Message, "Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            
        }

        /// <summary>
        /// Ordering used for every sort of comms. A shorter array sorts before a longer one. Arrays
        /// of equal length are compared element by element, and the first difference decides. With
        /// {30,60} and {30,45}, element 0 ties and 45 &lt; 60, so {30,45} comes first. It returns 0
        /// only when every element is equal.
        /// </summary>
        private static int CompareDoubleArray(double[] x, double[] y)
        {
            if (x.Length > y.Length)
            {
                return 1;
            }
            else if (y.Length > x.Length)
            {
                return -1;
            }
            else
            {
                for (int i = 0; i < x.Length; i++)
                {
                    if (x[i] > y[i])
                    {
                        return 1;
                    }
                    else if (x[i] < y[i])
                    {
                        return -1;
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// Draws the bar underneath the video to indicate what areas have been marked as commercials
        /// </summary>
        private void DrawVideoBar()
        {
            // Paints a bitmap the size of pictBoxVideo, with green for kept time and red for cut
            // spans. Each time is mapped as seconds / duration * width. With duration 3600 and a
            // width of 643, a span starting at 1800 s begins at x = 321.5.
            Bitmap back = new Bitmap(pictBoxVideo.Width, pictBoxVideo.Height);

            using (Graphics gr = Graphics.FromImage(back))
            {
                // X position where the next green run begins. It is moved to each span's end in
                // turn.
                float start = 0;
                // Works on a sorted copy, so drawing never reorders comms and the grid rows stay
                // matched to their entries.
                List<double[]> sortedList = new List<double[]>();
                sortedList.AddRange(comms.ToArray());
                sortedList.Sort(CompareDoubleArray);
                               
                for (int i = 0; i < sortedList.Count; i++)
                {
                    double[] element = sortedList[i];
                    float newStart = Convert.ToSingle(element[0] / duration * Convert.ToDouble(pictBoxVideo.Width));
                    float newEnd = Convert.ToSingle(element[1] / duration * Convert.ToDouble(pictBoxVideo.Width));

                    // A span that starts at or before the current x, such as one starting at 0,
                    // gets no green gap in front of it.
                    if (newStart <= start)
                    {
                        gr.FillRectangle(Brushes.Red, start, 0, newEnd, pictBoxVideo.Height);
                    }
                    else
                    {
                        // Green covers the kept time between the previous span's end and this
                        // span's start.
                        gr.FillRectangle(Brushes.Green, start, 0, newStart - start, pictBoxVideo.Height);
                        gr.FillRectangle(Brushes.Red, newStart, 0, newEnd, pictBoxVideo.Height);
                    }

                    start = newEnd;
                }

                // The tail after the last span is painted green. With no spans at all, the whole
                // bar is green.
                if (start < pictBoxVideo.Width)
                {
                    gr.FillRectangle(Brushes.Green, start, 0, pictBoxVideo.Width, pictBoxVideo.Height);
                }

                // The new image is assigned before the old one is disposed, so the picture box
                // never holds a disposed bitmap. Each redraw releases the bitmap from the previous
                // call.
                Image previous = pictBoxVideo.Image;
                pictBoxVideo.Image = back;
                if (previous != null)
                {
                    previous.Dispose();
                }
            }
        } 

        /// <summary>
        /// Playback stopped; mark the player stopped and rewind it
        /// </summary>
        /// <param name="sender"></param>
        private void m_play_StopPlay(object sender)
        {
            // The cross-thread check is turned off only around this one control access, so the
            // assignment is not rejected if the event arrives off the UI thread.
            Form.CheckForIllegalCrossThreadCalls = false;
            tbFileName.Enabled = true;
            Form.CheckForIllegalCrossThreadCalls = true;

            m_State = State.Stopped;
            // Rewinding after the stop leaves the player back at the start of the file, ready for
            // the next Play.
            m_play.Rewind();
        }

        /// <summary>
        /// Allow the user to click on the video bar and advance playback to that slot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictBoxVideo_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_play != null)
            {
                // Converts the clicked pixel to seconds with the same scale DrawVideoBar uses.
                // With duration 3600, width 643 and a click at x = 321, the target is about 1797.2
                // s.
                double goTo = (duration / Convert.ToDouble(pictBoxVideo.Width)) * e.X;
                m_play.GotoPosition(goTo);
            }
        }

        /// <summary>
        /// Send player to Play
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                // Resumes playback from the current position. The player was left paused by
                // LoadFile.
                m_play.Start();
            }
        }

        /// <summary>
        /// Send player to Pause
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPause_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                // Pauses at the current position, which btnSetStart and btnSetEnd can then copy.
                m_play.Pause();
            }
        }

        /// <summary>
        /// Save commercial markers to disk
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveSpan_Click(object sender, EventArgs e)
        {
            // Sorting before writing and rebinding leaves the file and the grid in time order.
            // Because grid rows map to comms by index, the grid is rebuilt straight after the sort
            // so the two stay matched.
            comms.Sort(CompareDoubleArray);
            Commercials.WriteCommercials(edlFile, comms);

            SetupDataSource();
        }

        /// <summary>
        /// Updates the position display while a file is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The designer sets no interval, so the timer uses the WinForms default of 100 ms. The
            // label shows the position first and then the length, for example "12.345 / 3600.000".
            if (m_play != null)
            {
                TimeSpan ts = TimeSpan.FromSeconds(duration);
                TimeSpan pos = TimeSpan.FromSeconds(m_play.Position);
                lblDuration.Text = string.Format("{1:0.000} / {0:0.000}", ts.TotalSeconds, pos.TotalSeconds);
            }
            else
            {
                timer1.Enabled = false;
            }
        }

        #endregion

        #region UI Control Changed

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Passes nulls because the double-click handler does not read its arguments.
            tbFileName_DoubleClick(null, null);
        }

        /// <summary>
        /// Closes the current file before showing the dialog, so cancelling the dialog leaves no
        /// file loaded. The player, cut list, grid binding and duration label are all reset.
        /// </summary>
        private void tbFileName_DoubleClick(object sender, EventArgs e)
        {
            //Close any open files and clean up
            if (m_State == State.Stopped || m_play != null)
            {
                m_play.Dispose();
                m_play = null;
                m_State = State.Uninit;
                comms.Clear();
                bsCommercials.DataSource = null;
                lblDuration.Text = "0.000 / 0.000";
            }

            // The filter is set again on every call because txtPrxPath_DoubleClick reuses the same
            // dialog with a prx-only filter.
            openFileDialog1.Filter = sett.FileFilter;

            // The saved input folder is used only the first time. After a load, the dialog starts
            // in the folder of the last file opened.
            if (string.IsNullOrEmpty(openFileDialog1.InitialDirectory))
            {
                openFileDialog1.InitialDirectory = vSett.InputFolder;
            }

            // LoadFile runs only for a confirmed choice of a file that exists.
            if (openFileDialog1.ShowDialog() == DialogResult.OK && File.Exists(openFileDialog1.FileName))
            {
                //Load the file
                LoadFile(openFileDialog1.FileName);
                openFileDialog1.InitialDirectory = Path.GetDirectoryName(tbFileName.Text);
            } 
        }

        /// <summary>
        /// Appends an empty {0,0} span, so comms keeps one entry per grid row. The designer sets
        /// AllowUserToAddRows to false, so users normally add spans through btnAdd.
        /// </summary>
        private void dgvCommSpans_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            comms.Add(new double[2]);
        }

        /// <summary>
        /// Copies an edited cell into the comms entry with the same row index. Column 0 is Start
        /// and column 2 is End. Columns 1 and 3 are the Go buttons, and edits there change nothing.
        /// </summary>
        private void dgvCommSpans_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < comms.Count)
            {
                // Relies on the bound column being typed double. An empty cell gives DBNull and
                // counts as 0, as in a newly added row.
                double value = this.dgvCommSpans[e.ColumnIndex, e.RowIndex].Value as double? ?? 0;

                double[] span = comms[e.RowIndex];

                if (e.ColumnIndex == 0)
                {
                    span[0] = value;
                }
                else if (e.ColumnIndex == 2)
                {
                    span[1] = value;
                }

                comms[e.RowIndex] = span;

                // The bar is redrawn only when both ends are above 0. An edited span starting at 0
                // is stored but not shown until some later redraw.
                if (span[0] > 0 && span[1] > 0)
                {
                    DrawVideoBar();
                }
            }

        }

        /// <summary>
        /// Go buttons seek the player to the start (column 1) or end (column 3) of that row's span.
        /// Header clicks carry RowIndex -1 and are ignored.
        /// </summary>
        private void dgvCommSpans_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < comms.Count)
            {
                double[] value = comms[e.RowIndex];

                if (e.ColumnIndex == 1)
                {
                    m_play.GotoPosition(value[0]);
                }
                else if (e.ColumnIndex == 3)
                {
                    m_play.GotoPosition(value[1]);
                }
            }
        }

        /// <summary>
        /// Removes the matching comms entry before the grid drops the row, keeping indexes matched,
        /// then repaints the bar.
        /// </summary>
        private void dgvCommSpans_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (e.Row.Index < comms.Count)
            {
                comms.RemoveAt(e.Row.Index);
                DrawVideoBar();
            }
        }

        /// <summary>
        /// Coarse seek buttons move the position by a fixed number of seconds through
        /// ChangePosition. Negative values move back: -60, -30, -10, +10, +30 and +60. The fine
        /// steps are at the end of the class.
        /// </summary>
        private void btnBack60_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(-60);
            }
        }

        private void btnBack30_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(-30);
            }
        }

        private void btnBack10_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(-10);
            }
        }

        private void btnPlus10_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(10);
            }
        }

        private void btnPlus30_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(30);
            }
        }

        private void btnPlus60_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(60);
            }
        }

        #region Conversion
        /// <summary>
        /// Setups the VideoConverter object with the required data and filters
        /// </summary>
        /// <param name="wc">A VideoConverter to configure</param>
        private void ConfigureConverter(zaltania.AdvancedActions.VideoConverter wc)
        {
            // Copies every conversion setting from the controls into wc. Enum combos are parsed by
            // name with Enum.Parse, which is case-sensitive here, so combo text must match an enum
            // name exactly. If an encoder's combos were left empty by Form1_Load, or a text box
            // holds a non-number, the first failure jumps to the catch. The message is shown, the
            // later settings stay unset, and the caller still goes on to use wc.
            try
            {
                wc.VideoFormat = (zaltania.AdvancedActions.VideoFormat)Enum.Parse(typeof(zaltania.AdvancedActions.VideoFormat), cbVideoFormat.Text);
                wc.AudioFormat = (zaltania.AdvancedActions.AudioFormat)Enum.Parse(typeof(zaltania.AdvancedActions.AudioFormat), cbAudioFormat.Text);
                wc.Resize = chkResize.Checked;
                wc.CropLeft = Convert.ToInt32(txtCropLeft.Text);
                wc.CropRight = Convert.ToInt32(txtCropRight.Text);
                wc.CropTop = Convert.ToInt32(txtCropTop.Text);
                wc.CropBottom = Convert.ToInt32(txtCropBottom.Text);
                wc.Width = Convert.ToInt32(txtTargetWidth.Text);
                wc.Height = Convert.ToInt32(txtTargetHeight.Text);
                // Only MP3, AAC and AC-3 take a bitrate from their combo, in kbps as listed.
                // Form1_Load shows each encoder's own value divided by 1000, so 128000 appears as
                // "128". Other formats leave AudioBitRate untouched.
                switch (wc.AudioFormat)
                {
                    case zaltania.AdvancedActions.AudioFormat.MP3:
                        wc.AudioBitRate = Convert.ToInt32(cbMp3Bitrate.Text);
                        break;
                    case zaltania.AdvancedActions.AudioFormat.AAC:
                        wc.AudioBitRate = Convert.ToInt32(cbAacBitrate.Text);
                        break;
                    case zaltania.AdvancedActions.AudioFormat.AC3:
                        wc.AudioBitRate = Convert.ToInt32(cbAc3Bitrate.Text);
                        break;
                }
                wc.JointStereo = chkJointStereo.Checked;

                int val;
                // The VBR limits use TryParse, so an empty or non-numeric combo is skipped instead
                // of aborting the rest of the configuration.
                if (int.TryParse(cbMp3VBRMin.Text, out val))
                {
                    wc.AudioVbrMin = val;
                }

                if (int.TryParse(cbMp3VBRMax.Text, out val))
                {
                    wc.AudioVbrMax = val;
                }
                // The x264 fields mirror the controls on the x264 tab and its B-Frames, Rate
                // Control and Motion Analysis sub-tabs, whose lists Form1_Load filled from the
                // same enums.
                wc.x264Config.level = (MonoAVCLevel)Enum.Parse(typeof(MonoAVCLevel), cbX264Level.Text);
                wc.x264Config.parallel = chkParallelEncoding.Checked;
                wc.x264Config.cabac = chkCABAC.Checked;
                wc.x264Config.interlaced = chkInterlacedCoding.Checked;
                wc.x264Config.deblocking = chkDeblockingFilter.Checked;
                wc.x264Config.deblock_strength = (MonoDeblockStrength)Enum.Parse(typeof(MonoDeblockStrength), cbX264Deblocking.Text);
                wc.x264Config.au_delimiters = chkAUDelmiters.Checked;
                wc.x264Config.annexb = chkAnnexB.Checked;
                wc.x264Config.reference_frames = (MonoReferenceFrames)Enum.Parse(typeof(MonoReferenceFrames), cbX264RefFrames.Text);
                wc.x264Config.key_int_min = Convert.ToInt32(txtX264MinKF.Text);
                wc.x264Config.key_int_max = Convert.ToInt32(txtX264MaxKF.Text);
                wc.x264Config.bframes = (MonoBFrames)Enum.Parse(typeof(MonoBFrames), cbX264BFrames.Text);
                wc.x264Config.rcmethod = (MonoAVCRCMode)Enum.Parse(typeof(MonoAVCRCMode), cbX264RateControl.Text);
                wc.x264Config.bitrate_kbps = Convert.ToInt32(txtVideoBitrate.Text);
                wc.x264Config.tolerance_percent = Convert.ToInt32(txtTolerance.Text);
                wc.x264Config.qp_min = Convert.ToInt32(txtQPMin.Text);
                wc.x264Config.qp_max = Convert.ToInt32(txtQPMax.Text);
                wc.x264Config.const_qp = Convert.ToInt32(txtQPConstant.Text);
                wc.x264Config.partitions_intra = (MonoAVCIntraPartitions)Enum.Parse(typeof(MonoAVCIntraPartitions), cbX264IntraPartitions.Text);
                wc.x264Config.partitions_inter = (MonoAVCInterPartitions)Enum.Parse(typeof(MonoAVCInterPartitions), cbX264InterPartitions.Text);
                wc.x264Config.subpixel_refine = (MonoAVCSubpixel)Enum.Parse(typeof(MonoAVCSubpixel), cbX264Subpixel.Text);
                wc.x264Config.adaptive_b_frames = (MonoAdaptiveBFrames)Enum.Parse(typeof(MonoAdaptiveBFrames), cbX264AdaptiveBFrames.Text);
                wc.x264Config.bframes_pyramid = chkBFrameRef.Checked;
                wc.x264Config.weighted_prediction = chkWeightedPrediction.Checked;
                wc.x264Config.mixed_references = chkMixedRef.Checked;
                wc.x264Config.profile = (X264Profile)Enum.Parse(typeof(X264Profile), cbX264Profile.Text);
                wc.AacConfig.version = (AACVersion)Enum.Parse(typeof(AACVersion), cbAACVersion.Text);
                wc.AacConfig.object_type = (AACObjectType)Enum.Parse(typeof(AACObjectType), cbAACObjectType.Text);
                wc.AacConfig.output_type = (AACOutput)Enum.Parse(typeof(AACOutput), cbAACOutput.Text);
                wc.Mp3Config.mode = (Mp3Mode)Enum.Parse(typeof(Mp3Mode), cbMP3Mode.Text);
                wc.Mp3Config.quality = (Mp3Quality)Enum.Parse(typeof(Mp3Quality), cbMP3Quality.Text);
                // Muxing is always on and sync always uses the system clock. No control sets
                // either value.
                wc.Mux = true;
                wc.TargetContainer = (zaltania.AdvancedActions.Container)Enum.Parse(typeof(zaltania.AdvancedActions.Container), cbContainer.Text);
                wc.Sync = zaltania.AdvancedActions.SyncSource.SystemClock;
                wc.ForceStereo = chkForceStereo.Checked;

                // Index 0 of each audio-preference combo counts as no preference, so only a later
                // selection sets a preferred audio type or language.
                if (cbWtvCodec.SelectedIndex > 0)
                {
                    wc.PreferredAudioType = zaltania.AdvancedActions.SetPreferredAudio.NameToMediaSubType(cbWtvCodec.SelectedItem.ToString());
                }

                if (cbWtvLanguage.SelectedIndex > 0)
                {
                    wc.PreferredLanguage = zaltania.AdvancedActions.SetPreferredAudio.CultureNameToLCID(cbWtvLanguage.SelectedItem.ToString());
                }

                // An empty prx path leaves the converter's own PrxPath value in place.
                if (!string.IsNullOrEmpty(txtPrxPath.Text))
                {
                    wc.PrxPath = txtPrxPath.Text;
                }

                // Rebuilds the preferred filter list for conversion rather than reusing the
                // playback one. Streams whose output format is Native or None get no preferred
                // decoder.
                sbFilters = new StringBuilder();
                // Audio streams are skipped when the target audio is Native or None. Video streams
                // are skipped when ValidateSbeFile accepts the file, or when the target video is
                // Native or None. In those cases the source stream gets no preferred decoder.
                // Unlike LoadFile, this list never gets the MC.VideoDecoder entry.
                for (int i = 0; i < mt.Count; i++)
                {
                    string flt = string.Empty;

                    if (mt[i].MediaType == MediaType.Audio)
                    {
                        if (wc.AudioFormat == zaltania.AdvancedActions.AudioFormat.Native || wc.AudioFormat == zaltania.AdvancedActions.AudioFormat.None)
                        {
                            continue;
                        }

                        switch (mt[i].SimpleType)
                        {
                            case "AC-3":
                                flt = txtAC3Filter.Text;
                                break;
                            case "DTS":
                                flt = txtDTSFilter.Text;
                                break;
                            case "FLAC":
                                flt = txtFLACFilter.Text;
                                break;
                        }
                    }
                    else if (mt[i].MediaType == MediaType.Video && !Wellenor.Common.BaseSettings.ValidateSbeFile(tbFileName.Text))
                    {
                        if (wc.VideoFormat == zaltania.AdvancedActions.VideoFormat.Native || wc.VideoFormat == zaltania.AdvancedActions.VideoFormat.None)
                        {
                            continue;
                        }

                        switch (mt[i].SimpleType)
                        {
                            case "MPEG Video":
                                flt = txtMPEGFilter.Text;
                                break;
                            case "AVC":
                                flt = txtH264Filter.Text;
                                break;
                            case "VC-1":
                                flt = txtVC1Filter.Text;
                                break;
                        }
                    }
                    else if (mt[i].MediaType == MediaType.Stream)
                    {
                        switch (mt[i].SimpleType)
                        {
                            case "MPEG-PS":
                                flt = txtMPEGPSFilter.Text;
                                break;
                            case "MPEG-TS":
                                flt = txtMPEGTSFilter.Text;
                                break;
                            case "Matroska":
                                flt = txtMKVFilter.Text;
                                break;

                        }
                    }

                    if (!string.IsNullOrEmpty(flt))
                    {
                        sbFilters.AppendFormat("{0};", flt);
                    }
                }

                // PreferredFilters is set only when at least one filter was chosen.
                if (sbFilters.Length > 0)
                {
                    wc.PreferredFilters = sbFilters.ToString();
                }

                // Passes the stream table found when the file was loaded, so a conversion started
                // before any file load hands over null.
                wc.MediaInfo = mt;

                // Each line of the blocked list is followed by ";", blank lines included. Lines
                // "A" and "B" give "A;B;", and an empty box gives an empty string.
                StringBuilder sbBlocked = new StringBuilder();
                foreach (string filter in txtBlockedFilters.Lines)
                {
                    sbBlocked.AppendFormat("{0};", filter);
                }
                wc.BlockedFilters = sbBlocked.ToString();

                // Metadata is read only when the box is both enabled and checked.
                // cbContainer_SelectedIndexChanged enables it for MKV alone.
                if (chkEmbedMetadata.Enabled && chkEmbedMetadata.Checked)
                {
                    wc.Metadata = Wellenor.Common.lows.GetMetaTags(tbFileName.Text);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage("Configuration Error: {0}", ex.Message);
            }
        }
      
        /// <summary>
        /// Checks that the container and formats fit together, saves preferences, checks the paths,
        /// optionally extracts captions, and then runs one conversion or one per kept span. Each
        /// conversion runs in a modal ProgressForm. Preferences are saved before the path checks,
        /// so they are kept even when the input file turns out to be missing.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            string srtTempFile = string.Empty;

            // Dump holds one stream, so it is rejected when neither the video nor the audio format
            // is "None".
            if (cbContainer.Text == "Dump" && cbVideoFormat.Text != "None" && cbAudioFormat.Text != "None")
            {
                ErrorMessage("The \"Dump\" container only supports one stream");
                return;
            }
            else if (cbContainer.Text == "MP4" && ((cbVideoFormat.Text != "x264" && cbVideoFormat.Text != "None" && currentVideo != zaltania.AdvancedActions.VideoFormat.x264) || (cbAudioFormat.Text != "AAC" && currentAudio != zaltania.AdvancedActions.AudioFormat.AAC)))
            {
                ErrorMessage("The \"MP4\" container only supports H.264 or No video and AAC audio");
                return;
            }
            else if (cbContainer.Text == "MPG" && ((cbVideoFormat.Text != "Mpeg" && currentVideo != zaltania.AdvancedActions.VideoFormat.Mpeg) || (cbAudioFormat.Text != "AC3" && currentAudio != zaltania.AdvancedActions.AudioFormat.AC3 && currentAudio != zaltania.AdvancedActions.AudioFormat.MPEG)))
            {
                ErrorMessage("The \"MPG\" container only supports Mpeg video and AC-3/MPEG audio");
                return;
            }
            else if (cbContainer.Text == "WMV" && ((cbVideoFormat.Text != "WMV" || cbAudioFormat.Text != "WMA")))
            {
                ErrorMessage("The \"WMV\" container only supports WMV/WMA");
                return;
            }
            else if (cbVideoFormat.Text == "Mpeg" && cbContainer.Text != "MPG")
            {
                ErrorMessage("Please use \"MPG\" container with Mpeg video and AC-3 audio");
                return;
            }

            try
            {
                // Copies the preferred filters, crop and size, container and formats, folders and
                // cut list choice into vSett. A non-numeric crop, size or frame rate throws, shows
                // the message and stops the conversion.
                vSett.AC3Filter = txtAC3Filter.Text;
                vSett.DTSFilter = txtDTSFilter.Text;
                vSett.FLACFilter = txtFLACFilter.Text;
                vSett.H264Filter = txtH264Filter.Text;
                vSett.MPEGFilter = txtMPEGFilter.Text;
                vSett.VC1Filter = txtVC1Filter.Text;
                vSett.MPEGPSFilter = txtMPEGPSFilter.Text;
                vSett.MPEGTSFilter = txtMPEGTSFilter.Text;
                vSett.MKVFilter = txtMKVFilter.Text;

                vSett.CropLeft = Convert.ToInt32(txtCropLeft.Text);
                vSett.CropRight = Convert.ToInt32(txtCropRight.Text);
                vSett.CropTop = Convert.ToInt32(txtCropTop.Text);
                vSett.CropBottom = Convert.ToInt32(txtCropBottom.Text);
                vSett.TargetHeight = Convert.ToInt32(txtTargetHeight.Text);
                vSett.TargetWidth = Convert.ToInt32(txtTargetWidth.Text);

                vSett.TargetContainer = cbContainer.Text;
                vSett.TargetVideoFormat = cbVideoFormat.Text;
                vSett.TargetAudioFormat = cbAudioFormat.Text;

                if (!string.IsNullOrEmpty(tbFileName.Text))
                {
                    vSett.InputFolder = Path.GetDirectoryName(tbFileName.Text);
                }

                if (!string.IsNullOrEmpty(txtOutFile.Text))
                {
                    vSett.OutputFolder = Path.GetDirectoryName(txtOutFile.Text);
                }

                vSett.UseCutlist = chkUseEDL.Checked;

                if (!string.IsNullOrEmpty(txtPrxPath.Text))
                {
                    vSett.PrxPath = txtPrxPath.Text;
                }

                // A frame rate of 0 means the source's own rate, as the control's tooltip says.
                // The same text is passed to each converter as OutFrameRate.
                vSett.Framerate = Convert.ToDouble(txtFramerate.Text);

                vSett.Save();
            }
            catch (Exception ex)
            {
                ErrorMessage("Error saving preferences: {0}", ex.Message);
                return;
            }


            //Sanity checks
            if (!File.Exists(tbFileName.Text))
            {
                ErrorMessage("File does not exist");
                return;
            }

            // Paths are compared after ToLower, so names differing only in case count as equal.
            if (tbFileName.Text.ToLower() == txtOutFile.Text.ToLower())
            {
                ErrorMessage("Input and output filenames cannot be equal");
                return;
            }

            // An existing output file is deleted only with the user's consent. Answering No stops
            // the conversion.
            if (File.Exists(txtOutFile.Text))
            {
                if (MessageBox.Show(this, "Output file exists, would you like to delete it before continuing?", "Delete File?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    File.Delete(txtOutFile.Text);
                }
                else
                {
                    return;
                }
            }

            // Runs caption extraction in SRTProgressForm, using a Hashtable context that holds the
            // input path. If the action stores a path under "SRTPath" and that file exists, it is
            // handed to every converter below. Otherwise srtTempFile stays empty.
            if (chkSRT.Checked && chkSRT.Enabled)
            {
                using (SRTProgressForm pf = new SRTProgressForm())
                {
                    Hashtable tmp = new Hashtable();
                    tmp["InputFile"] = tbFileName.Text;

                    zaltania.AdvancedActions.ExtractCC exCC = new zaltania.AdvancedActions.ExtractCC();
                    exCC.Context = tmp;

                    pf.ShowDialog(this, exCC);

                    if (tmp.ContainsKey("SRTPath") && File.Exists((string)tmp["SRTPath"]))
                    {
                        srtTempFile = (string)tmp["SRTPath"];
                    }

                }
            }

            if (chkMultFiles.Checked)
            {
                // Turns the sorted cut list into kept spans: each kept span runs from the previous
                // cut's end to the next cut's start, and the last one to the end of the file. With
                // cuts {0,30} and {300,360}, {30,300} and {360,end} are kept, since a cut at 0 adds
                // no span. With no cuts the whole file is one kept span.
                comms.Sort(CompareDoubleArray);
                double lastPos = 0;
                List<double[]> goodToKeep = new List<double[]>();

                foreach (double[] array in comms)
                {
                    if (array[0] > 0)
                    {
                        goodToKeep.Add(new double[] { lastPos, array[0] });
                    }

                    lastPos = array[1];
                }

                // The final kept span is closed at the player's duration, so this branch needs a
                // loaded file.
                if (lastPos < m_play.Duration)
                {
                    goodToKeep.Add(new double[] { lastPos, m_play.Duration });
                }

                //Now run through all good spans and output them
                for (int i = 0; i < goodToKeep.Count; i++)
                {
                    double[] curArr = goodToKeep[i];
                    string outputFile = txtOutFile.Text;
                    if (i > 0)
                    {
                        outputFile = Path.Combine(Path.GetDirectoryName(outputFile), string.Format("{0}{1}{2}", Path.GetFileNameWithoutExtension(outputFile), i, Path.GetExtension(outputFile)));
                    }

                    using (zaltania.AdvancedActions.VideoConverter wc = new zaltania.AdvancedActions.VideoConverter(tbFileName.Text, outputFile))
                    {
                        ConfigureConverter(wc);

                        // Each file is produced by cutting everything outside its kept span. With
                        // kept {30,300} in a 3600 s file, the cuts passed are {0,30} and
                        // {300,3600}. A span starting at 0 gives a zero-length {0,0} cut in front.
                        wc.SkipCommercials = true;
                        ArrayList list = new ArrayList();
                        double[] arrPre = { 0, curArr[0] };
                        double[] arrPost = { curArr[1], m_play.Duration };
                        list.Add(arrPre);
                        list.Add(arrPost);
                        wc.Commercials = list;
                        wc.SRTPath = srtTempFile;
                        wc.OutFrameRate = Convert.ToDouble(txtFramerate.Text);

                        //Begin
                        using (ProgressForm pf = new ProgressForm())
                        {
                            // ShowDialog is modal, so the spans are converted one after another
                            // rather than in parallel.
                            pf.ShowDialog(this, wc);
                        }
                    }

                }
            }
            else
            {
                //Single file
                

                using (zaltania.AdvancedActions.VideoConverter wc = new zaltania.AdvancedActions.VideoConverter(tbFileName.Text, txtOutFile.Text))
                {
                    ConfigureConverter(wc);

                    // The cut list is passed only when Use Cut List is checked. Otherwise
                    // SkipCommercials and Commercials keep the converter's defaults.
                    if (chkUseEDL.Checked)
                    {
                        wc.SkipCommercials = chkUseEDL.Checked;
                        comms.Sort(CompareDoubleArray);
                        // The sorted spans are copied into an ArrayList, the type the converter's
                        // Commercials property takes.
                        wc.Commercials = new ArrayList(comms);
                    }
                    wc.SRTPath = srtTempFile;
                    wc.OutFrameRate = Convert.ToDouble(txtFramerate.Text);

                    //Begin
                    using (ProgressForm pf = new ProgressForm())
                    {
                        pf.ShowDialog(this, wc);
                    }
                }
            }
        }
	#endregion     
	  #endregion

        /// <summary>
        /// Appends each value from the shared AudioBitrate list as a boxed int. Form1_Load later
        /// sets the combo's text to an encoder's own value.
        /// </summary>
        private void AddBitrates( ComboBox cb)
        {
            foreach (int bitrate in MonoGram.AudioBitrate)
            {
                cb.Items.Add(bitrate);
            }
        }

        /// <summary>
        /// Fills the combos, then builds each encoder filter to read its current settings into that
        /// encoder's tab, then applies the saved preferences. If an encoder cannot be loaded or its
        /// GetConfig fails, that encoder's enum combos are never given a DataSource and stay empty.
        /// The whole body shares one try, so the first exception skips every step after it,
        /// including the saved preferences.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {

                zaltania.AdvancedActions.SetPreferredAudio spa = new zaltania.AdvancedActions.SetPreferredAudio();
                cbWtvLanguage.DataSource = spa.GetLanguages();
                cbWtvCodec.DataSource = spa.GetAudioTypes();

                // Listing enum names lets Enum.Parse in ConfigureConverter turn the chosen text
                // back into a value.
                cbContainer.DataSource = Enum.GetNames(typeof(zaltania.AdvancedActions.Container));
                cbVideoFormat.DataSource = Enum.GetNames(typeof(zaltania.AdvancedActions.VideoFormat));
                cbAudioFormat.DataSource = Enum.GetNames(typeof(zaltania.AdvancedActions.AudioFormat));

                AddBitrates(cbAacBitrate);
		AddBitrates( cbAc3Bitrate);
                AddBitrates(cbMp3Bitrate);
                AddBitrates(cbMp3VBRMin);
                AddBitrates(cbMp3VBRMax);
                
                //Load AAC Encoder settings
                object obj = filterLoader.LoadFilter(MonoGram.AACEncoder, null);
                try
                {
                    IMonogramAACEncoder aac = obj as IMonogramAACEncoder;
                    if (aac != null)
                    {
                        AACConfig config;
                        // A result above -1 counts as success, following the COM convention that
                        // negative HRESULTs are failures.
                        if (aac.GetConfig(out config) > -1)
                        {
                            cbAACVersion.DataSource = Enum.GetNames(typeof(AACVersion));
                            cbAACVersion.Text = config.version.ToString();

                            cbAACOutput.DataSource = Enum.GetNames(typeof(AACOutput));
                            cbAACOutput.Text = config.output_type.ToString();

                            cbAACObjectType.DataSource = Enum.GetNames(typeof(AACObjectType));
                            cbAACObjectType.Text = config.object_type.ToString();

                            // The encoder's bitrate is shown divided by 1000, so 128000 becomes
                            // "128", matching the kbps values listed by AddBitrates.
                            cbAacBitrate.Text = (config.bitrate/1000).ToString();
                        }
                    }
                }
                finally
                {
                    if (obj != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                    }
                    obj = null;
                }

                //Mp3
                obj = filterLoader.LoadFilter(MonoGram.MP3Encoder, null);
                try
                {
                    IMonogramMP3Encoder mp3 = obj as IMonogramMP3Encoder;
                    if (mp3 != null)
                    {
                        MP3Config config;
                        if (mp3.GetConfig(out config) > -1)
                        {
                            cbMP3Mode.DataSource = Enum.GetNames(typeof(Mp3Mode));
                            cbMP3Mode.Text = config.mode.ToString();

                            cbMP3Quality.DataSource = Enum.GetNames(typeof(Mp3Quality));
                            cbMP3Quality.Text = config.quality.ToString();

                            chkJointStereo.Checked = config.joint_stereo;

                            cbMp3Bitrate.Text = (config.bitrate / 1000).ToString();
                            cbMp3VBRMin.Text = (config.vbr_min / 1000).ToString();
                            cbMp3VBRMax.Text = (config.vbr_max / 1000).ToString();

                        }
                    }
                }
                finally
                {
                    if (obj != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                    }
                    obj = null;
                }

                //AC-3
                obj = filterLoader.LoadFilter(MonoGram.AC3Encoder, null);
                try
                {
                    IMonogramAC3Encoder ac3 = obj as IMonogramAC3Encoder;
                    if (ac3 != null)
                    {
                        AC3Config config;
                        if (ac3.GetConfig(out config) > -1)
                        {
                            cbAc3Bitrate.Text = (config.bitrate / 1000).ToString();
                        }
                    }
                }
                finally
                {
                    if (obj != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                    }
                    obj = null;
                }


                //x264 Settings
                obj = filterLoader.LoadFilter(MonoGram.X264Encoder, null);
                try
                {

                    // Reads the first x264 config interface. If the same object also has the
                    // second interface below, its values then overwrite these.
                    IMonogramX264 x264  = obj as IMonogramX264;
                    if (x264 != null)
                    {
                        MonogramX264Config config;

                        if (x264.GetConfig(out config) > -1)
                        {
                            cbX264BFrames.DataSource = Enum.GetNames(typeof(MonoBFrames));
                            cbX264BFrames.Text = config.bframes.ToString();

                            cbX264Deblocking.DataSource = Enum.GetNames(typeof(MonoDeblockStrength));
                            cbX264Deblocking.Text = config.deblock_strength.ToString();

                            chkDeblockingFilter.Checked = config.deblocking;

                            cbX264InterPartitions.DataSource = Enum.GetNames(typeof(MonoAVCInterPartitions));
                            cbX264InterPartitions.Text = config.partitions_inter.ToString();

                            cbX264IntraPartitions.DataSource = Enum.GetNames(typeof(MonoAVCIntraPartitions));
                            cbX264IntraPartitions.Text = config.partitions_intra.ToString();

                            cbX264Level.DataSource = Enum.GetNames(typeof(MonoAVCLevel));
                            cbX264Level.Text = config.level.ToString();

                            cbX264RateControl.DataSource = Enum.GetNames(typeof(MonoAVCRCMode));
                            cbX264RateControl.Text = config.rcmethod.ToString();

                            cbX264RefFrames.DataSource = Enum.GetNames(typeof(MonoReferenceFrames));
                            cbX264RefFrames.Text = config.reference_frames.ToString();

                            cbX264Subpixel.DataSource = Enum.GetNames(typeof(MonoAVCSubpixel));
                            cbX264Subpixel.Text = config.subpixel_refine.ToString();

                            chkAnnexB.Checked = config.annexb;
                            chkAUDelmiters.Checked = config.au_delimiters;
                            txtVideoBitrate.Text = config.bitrate_kbps.ToString();
                            chkCABAC.Checked = config.cabac;
                            txtQPConstant.Text = config.const_qp.ToString();
                            chkInterlacedCoding.Checked = config.interlaced;
                            txtX264MinKF.Text = config.key_int_min.ToString();
                            txtX264MaxKF.Text = config.key_int_max.ToString();
                            chkParallelEncoding.Checked = config.parallel;
                            txtQPMax.Text = config.qp_max.ToString();
                            txtQPMin.Text = config.qp_min.ToString();
                            txtTolerance.Text = config.tolerance_percent.ToString();
                            cbX264AdaptiveBFrames.DataSource = Enum.GetNames(typeof(MonoAdaptiveBFrames));
                            cbX264AdaptiveBFrames.Text = config.adaptive_b_frames.ToString();
                            chkBFrameRef.Checked = config.bframes_pyramid;
                            chkMixedRef.Checked = config.mixed_references;
                            chkWeightedPrediction.Checked = config.weighted_prediction;
                            txtVideoBitrate.Text = config.bitrate_kbps.ToString();
                            cbX264Profile.Text = config.profile.ToString();
                        }
                    }

                    // Second x264 config interface. It sets the same controls except B-frame
                    // reference and weighted prediction, which keep the first pass's values.
                    IMonogramX264_2 x264_2 = obj as IMonogramX264_2;
                    if (x264_2 != null)
                    {
                        MonogramX264Config2 config;
                        if (x264_2.GetConfig(out config) > -1)
                        {
                            cbX264BFrames.DataSource = Enum.GetNames(typeof(MonoBFrames));
                            cbX264BFrames.Text = config.bframes.ToString();

                            cbX264Deblocking.DataSource = Enum.GetNames(typeof(MonoDeblockStrength));
                            cbX264Deblocking.Text = config.deblock_strength.ToString();

                            chkDeblockingFilter.Checked = config.deblocking;

                            cbX264InterPartitions.DataSource = Enum.GetNames(typeof(MonoAVCInterPartitions));
                            cbX264InterPartitions.Text = config.partitions_inter.ToString();

                            cbX264IntraPartitions.DataSource = Enum.GetNames(typeof(MonoAVCIntraPartitions));
                            cbX264IntraPartitions.Text = config.partitions_intra.ToString();

                            cbX264Level.DataSource = Enum.GetNames(typeof(MonoAVCLevel));
                            cbX264Level.Text = config.level.ToString();

                            cbX264RateControl.DataSource = Enum.GetNames(typeof(MonoAVCRCMode));
                            cbX264RateControl.Text = config.rcmethod.ToString();

                            cbX264RefFrames.DataSource = Enum.GetNames(typeof(MonoReferenceFrames));
                            cbX264RefFrames.Text = config.reference_frames.ToString();

                            cbX264Subpixel.DataSource = Enum.GetNames(typeof(MonoAVCSubpixel));
                            cbX264Subpixel.Text = config.subpixel_refine.ToString();

                            chkAnnexB.Checked = config.annexb;
                            chkAUDelmiters.Checked = config.au_delimiters;
                            txtVideoBitrate.Text = config.bitrate_kbps.ToString();
                            chkCABAC.Checked = config.cabac;
                            txtQPConstant.Text = config.const_qp.ToString();
                            chkInterlacedCoding.Checked = config.interlaced;
                            txtX264MinKF.Text = config.key_int_min.ToString();
                            txtX264MaxKF.Text = config.key_int_max.ToString();
                            chkParallelEncoding.Checked = config.parallel;
                            txtQPMax.Text = config.qp_max.ToString();
                            txtQPMin.Text = config.qp_min.ToString();
                            txtTolerance.Text = config.tolerance_percent.ToString();
                            cbX264AdaptiveBFrames.DataSource = Enum.GetNames(typeof(MonoAdaptiveBFrames));
                            cbX264AdaptiveBFrames.Text = config.adaptive_b_frames.ToString();
                            chkMixedRef.Checked = config.mixed_references;
                            txtVideoBitrate.Text = config.bitrate_kbps.ToString();
                            cbX264Profile.Text = config.profile.ToString();
                        }
                    }
                }
                finally
                {
                    if (obj != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                    }
                    obj = null;
                }

                //Load saved settings
                
                txtAC3Filter.Text = vSett.AC3Filter;
                txtDTSFilter.Text = vSett.DTSFilter;
                txtFLACFilter.Text = vSett.FLACFilter;
                txtH264Filter.Text = vSett.H264Filter;
                txtMPEGFilter.Text = vSett.MPEGFilter;
                txtVC1Filter.Text = vSett.VC1Filter;
                txtMPEGPSFilter.Text = vSett.MPEGPSFilter;
                txtMPEGTSFilter.Text = vSett.MPEGTSFilter;
                txtMKVFilter.Text = vSett.MKVFilter;

                txtCropLeft.Text = vSett.CropLeft.ToString();
                txtCropRight.Text = vSett.CropRight.ToString();
                txtCropTop.Text = vSett.CropTop.ToString();
                txtCropBottom.Text = vSett.CropBottom.ToString();
                txtTargetWidth.Text = vSett.TargetWidth.ToString();
                txtTargetHeight.Text = vSett.TargetHeight.ToString();

                // Setting Text on these drop-down lists selects the matching item, so their
                // SelectedIndexChanged handlers can run here. Those handlers can change other
                // combos and the output file's extension.
                cbContainer.Text = vSett.TargetContainer;
                cbVideoFormat.Text = vSett.TargetVideoFormat;
                cbAudioFormat.Text = vSett.TargetAudioFormat;
                chkUseEDL.Checked = vSett.UseCutlist;
                txtPrxPath.Text = vSett.PrxPath;

                txtFramerate.Text = vSett.Framerate.ToString();
            }
            catch (Exception ex)
            {
                ErrorMessage("Load Error: {0}", ex.Message);
            }
        }


        #region Boring UI

        /// <summary>
        /// The chosen name goes through FixExtension, so its extension is replaced by the one that
        /// matches the selected container and formats.
        /// </summary>
        private void txtOutFile_DoubleClick(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = sett.SaveFileFilter;
            if (string.IsNullOrEmpty(saveFileDialog1.InitialDirectory))
            {
                saveFileDialog1.InitialDirectory = vSett.OutputFolder;
            }

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtOutFile.Text = saveFileDialog1.FileName;
                FixExtension();
                saveFileDialog1.InitialDirectory = Path.GetDirectoryName(txtOutFile.Text);
            } 
        }

        private void btnOutFile_Click(object sender, EventArgs e)
        {
            txtOutFile_DoubleClick(sender, e);
        }

        private void btnSetStart_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                txtNewStart.Text = m_play.Position.ToString();
            }
        }

        private void btnSetEnd_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                txtNewEnd.Text = m_play.Position.ToString();
            }
        }

        /// <summary>
        /// Checks the typed start and end and adds them as a new span. Every failed check throws an
        /// ApplicationException, which the catch turns into one "Invalid Span:" message. A start
        /// equal to the end is accepted.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {

                if (m_play == null)
                {
                    throw new ApplicationException("Select a file");
                }

                double start = Convert.ToDouble(txtNewStart.Text);
                double end = Convert.ToDouble(txtNewEnd.Text);

                if (start < 0)
                {
                    throw new ApplicationException("Start cannot be less than 0");
                }

                if (end > m_play.Duration)
                {
                    throw new ApplicationException("End cannot be greater than the duration");
                }

                if (end < start)
                {
                    throw new ApplicationException("End cannot be less than Start");
                }

                double[] dbls = new double[2];
                dbls[0] = start;
                dbls[1] = end;

                foreach (double[] data in comms)
                {
                    if (data[0] == dbls[0] && data[1] == dbls[1])
                    {
                        throw new ApplicationException("Cannot have duplicate edit points");
                    }

                    // Rejects any overlap with an existing span, but allows spans that only touch.
                    // With {100,200} stored, {150,250} fails the second test (200 > 150 and 100 <
                    // 150), and {50,300} fails the first. {200,300} passes all four tests, since
                    // none of the strict comparisons at 200 hold.
                    if (data[0] >= dbls[0] && data[1] <= dbls[1] ||
                        data[1] > dbls[0] && data[0] < dbls[0] ||
                        data[1] > dbls[1] && data[0] < dbls[1] ||
                        data[0] < dbls[0] && data[1] > dbls[0])
                    {
                        throw new ApplicationException("Cannot have overlapping edit points");
                    }
                }

                // After adding, the list is sorted and the grid rebuilt from it, so grid rows keep
                // matching comms indexes. The bar is then repainted.
                comms.Add(dbls);
                comms.Sort(CompareDoubleArray);
                SetupDataSource();
                DrawVideoBar();
            }
            catch (Exception ex)
            {
                ErrorMessage("Invalid Span: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Adjusts options for the chosen container. MKV turns off Annex B and AU delimiters and
        /// allows metadata embedding. MPG and TS first check that their muxer COM object is
        /// installed, and TS then turns both stream flags on. WMV forces the WMV and WMA formats.
        /// Every other container disables metadata embedding. A failed install check throws past
        /// FixExtension, but the container stays selected.
        /// </summary>
        private void cbContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                chkEmbedMetadata.Enabled = false;
                switch (cbContainer.Text)
                {
                    case "MKV":
                        chkAnnexB.Checked = false;
                        chkAUDelmiters.Checked = false;
                        chkEmbedMetadata.Enabled = true;
                        break;
                    case "MPG":
                        if (!FilterGraphTools.IsThisComObjectInstalled(ATI.MPEGMuxer))
                        {
                            throw new ApplicationException("AVIVO must be installed to select this containter");
                        }
                        break;
                    case "TS":
                        if (!FilterGraphTools.IsThisComObjectInstalled(SageTV.TSMuxer))
                        {
                            throw new ApplicationException("SageTV must be installed to select this containter");
                        }
                        chkAnnexB.Checked = true;
                        chkAUDelmiters.Checked = true;
                        break;
                    case "WMV":
                        cbAudioFormat.Text = "WMA";
                        cbVideoFormat.Text = "WMV";
                        break;
                }

                FixExtension();
            }
            catch (Exception ex)
            {
                ErrorMessage("Error: {0}", ex.Message);
            }
        }

        /// <summary>
        /// The first matching rule wins. MP4 without video gives m4a. Dump without video and with
        /// MP3 gives mp3. DVRMS gives dvr-ms. MKV without video gives mka. Anything else uses the
        /// container name in lower case, so "TS" gives "ts" and "Dump" with other formats gives
        /// "dump".
        /// </summary>
        private void FixExtension()
        {
            if (cbContainer.Text == "MP4" && cbVideoFormat.Text == "None")
            {
                txtOutFile.Text = Wellenor.Common.BaseAction.ChangeFileExtension(txtOutFile.Text, "m4a");
            }
            else if (cbContainer.Text == "Dump" && cbVideoFormat.Text == "None" && cbAudioFormat.Text == "MP3")
            {
                txtOutFile.Text = Wellenor.Common.BaseAction.ChangeFileExtension(txtOutFile.Text, "mp3");
            }
            else if (cbContainer.Text == "DVRMS")
            {
                txtOutFile.Text = Wellenor.Common.BaseAction.ChangeFileExtension(txtOutFile.Text, "dvr-ms");
            }
            else if (cbContainer.Text == "MKV" && cbVideoFormat.Text == "None")
            {
                txtOutFile.Text = Wellenor.Common.BaseAction.ChangeFileExtension(txtOutFile.Text, "mka");
            }
            else
            {
                txtOutFile.Text = Wellenor.Common.BaseAction.ChangeFileExtension(txtOutFile.Text, cbContainer.Text.ToLower());
            }
        }

        /// <summary>
        /// Callers pass exception text as an argument rather than inside the format, so braces in
        /// those messages are not treated as placeholders.
        /// </summary>
        public static void ErrorMessage(string format, params object[] args)
        {
            MessageBox.Show(string.Format(format, args));
        }

        /// <summary>
        /// Xvid and Mpeg first check that their encoder or muxer is installed. Choosing None picks
        /// Dump for MP3 audio or MP4 for AAC audio. Setting cbContainer.Text this way also runs
        /// that combo's own handler.
        /// </summary>
        private void cbVideoFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                switch (cbVideoFormat.Text)
                {
                    case "Xvid":
                        if (!FilterGraphTools.IsThisDeviceInstalled(Xvid.Encoder))
                        {
                            throw new ApplicationException("Xvid encoder (http://www.xvid-builds.example/xvid.html) must be installed to select this format");
                        }
                        break;
                    case "Mpeg":
                        if (!FilterGraphTools.IsThisComObjectInstalled(ATI.MPEGMuxer))
                        {
                            throw new ApplicationException("AVIVO must be installed to select this format");
                        }
                        break;
                    case "None":
                        switch (cbAudioFormat.Text)
                        {
                            case "MP3":
                                cbContainer.Text = "Dump";
                                break;
                            case "AAC":
                                cbContainer.Text = "MP4";
                                break;
                        }
                        break;
                }
                FixExtension();
            }

            catch (Exception ex)
            {
                ErrorMessage("Error: {0}", ex.Message);
            }
        }

        private void cbAudioFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // MP3 audio with no video switches to the Dump container. Any other audio choice
                // only refreshes the extension.
                switch (cbAudioFormat.Text)
                {
                    case "MP3":
                        if (cbVideoFormat.Text == "None")
                        {
                            cbContainer.Text = "Dump";
                        }
                        break;
                }
                FixExtension();
            }
            catch (Exception ex)
            {
                ErrorMessage("Error: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Shared TextChanged handler for the numeric boxes. Every change that leaves non-integer
        /// text, including an empty box while retyping, shows a message. The text itself is left as
        /// typed.
        /// </summary>
        private void txtIsNumber_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (sender != null)
            {
                try
                {
                    Convert.ToInt32(tb.Text);
                }
                catch (Exception ex)
                {
                    ErrorMessage("Error: {0}", ex.Message);
                }
            }

        }

        private void btnMediaInfo_Click(object sender, EventArgs e)
        {
            // The dialog opens only for an input path that exists. Otherwise the user is asked to
            // pick a file.
            if (!string.IsNullOrEmpty(tbFileName.Text) && File.Exists(tbFileName.Text))
            {
                using (MediaInfoDialog md = new MediaInfoDialog())
                {
                    md.ShowDialog(this, tbFileName.Text);
                }
            }
            else
            {
                ErrorMessage("Please select an input file");
            }
        }

        /// <summary>
        /// Copies the exact duration into the end box, so a cut running to the end of the file
        /// passes btnAdd's end &lt;= Duration check.
        /// </summary>
        private void btnGotoEnd_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                txtNewEnd.Text = m_play.Duration.ToString();
            }
        }

        /// <summary>
        /// A non-numeric start shows a message. Without a loaded player, nothing happens.
        /// </summary>
        private void btnNewStartGo_Click(object sender, EventArgs e)
        {
            try
            {
                double start = Convert.ToDouble(txtNewStart.Text);
                if (m_play != null)
                {
                    m_play.GotoPosition(start);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage("Error: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Same as btnNewStartGo_Click, but for the end box.
        /// </summary>
        private void btnNewEndGo_Click(object sender, EventArgs e)
        {
            try
            {
                double end = Convert.ToDouble(txtNewEnd.Text);
                if (m_play != null)
                {
                    m_play.GotoPosition(end);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage("Error: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Stops playback as the window closes. Disposing the player is left to Dispose.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_play != null)
            {
                m_play.Stop();
            }
        }

        /// <summary>
        /// Builds a converter aimed at a temporary file only to pass the configured settings to
        /// CreateNewProfile. Path.GetTempFileName creates that file empty, so it is deleted
        /// afterwards if it still exists.
        /// </summary>
        private void btnCreateProfile_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(tbFileName.Text) && File.Exists(tbFileName.Text))
            {
                string tmp = Path.GetTempFileName();
                using (zaltania.AdvancedActions.VideoConverter wc = new zaltania.AdvancedActions.VideoConverter(tbFileName.Text, tmp))
                {
                    ConfigureConverter(wc);
                    wc.SkipCommercials = chkUseEDL.Checked;
                    using (CreateNewProfile cnp = new CreateNewProfile())
                    {
                        cnp.ShowDialog(this, wc, chkSRT.Checked);
                    }
                }

                if (File.Exists(tmp))
                {
                    File.Delete(tmp);
                }
            }
            else
            {
                ErrorMessage("Please select an input file");
            }
        }
        #endregion

        /// <summary>
        /// Passes txtPrxPath as the sender because the handler writes the chosen path into its
        /// sender.
        /// </summary>
        private void btnSelectPrx_Click(object sender, EventArgs e)
        {
            txtPrxPath_DoubleClick(txtPrxPath, e);
        }

        /// <summary>
        /// Reuses openFileDialog1 with a prx-only filter, starting in the "prx" folder under the
        /// install directory. tbFileName_DoubleClick sets its own filter again before each use.
        /// </summary>
        private void txtPrxPath_DoubleClick(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "WMF Profile|*.prx";
            openFileDialog1.InitialDirectory = System.IO.Path.Combine(sett.InstallDir, "prx");

            if (openFileDialog1.ShowDialog() == DialogResult.OK && openFileDialog1.CheckFileExists)
            {
                ((TextBox)sender).Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Fine seek buttons, stepping 5, 1 or 0.5 seconds forward or back through ChangePosition,
        /// for placing cut points precisely.
        /// </summary>
        private void btnPlusFive_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(5);
            }
        }

        private void btnPlusOne_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(1);
            }
        }

        private void btnPlusPointFive_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(0.5);
            }
        }

        private void btnMinusPointFive_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(-.5);
            }
        }

        private void btnMinusOne_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(-1);
            }
        }

        private void btnMinusFive_Click(object sender, EventArgs e)
        {
            if (m_play != null)
            {
                m_play.ChangePosition(-5);
            }
        }
    }

}

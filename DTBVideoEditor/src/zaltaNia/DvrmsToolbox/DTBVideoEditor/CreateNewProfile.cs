/*
 * Collects a name and description and turns the settings of the VideoConverter passed to the
 * custom ShowDialog overload into an ordered ActionCollection, which it then saves. The caller
 * must open the dialog through that overload, because it stores the converter and the caption flag
 * in fields that btnOK_Click reads later. On OK the text boxes are checked first. It then adds a
 * throttle action, the optional commercial, caption, extra-data and preferred-audio actions, and a
 * final conversion action, saves the collection and closes. Any exception while building or saving
 * is reported as a configuration error and the dialog stays open, while Cancel closes without
 * saving.
 */
using System;
using System.Text;
using System.Windows.Forms;
using zaltania.AdvancedActions;
using Wellenor.Common;
using DirectShowLib;
using Wellenor.Plugins;
using System.Globalization;
using System.Xml;

namespace zaltaNia.DvrmsToolbox.DTBVideoEditor
{
    /// <summary>
    /// Modal dialog that saves the current VideoConverter settings as a named, described
    /// ActionCollection profile.
    /// </summary>
    public class CreateNewProfile : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Converter whose settings are copied on OK. It is set only by the ShowDialog overload
        /// below.
        /// </summary>
        private VideoConverter _vc;
        /// <summary>
        /// When true, OK inserts an ExtractCC action right after the throttle and the optional
        /// commercial step.
        /// </summary>
        private bool _includeCC;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout makes OK the AcceptButton, so Enter runs the same validation as a click. Cancel
        /// is the CancelButton and carries DialogResult.Cancel, so Escape also closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.Location = new System.Drawing.Point(125, 68);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(206, 68);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(70, 36);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(324, 20);
            this.txtDescription.TabIndex = 22;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(70, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(324, 20);
            this.txtName.TabIndex = 21;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 24;
            this.label1.Text = "Description";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 16);
            this.label2.TabIndex = 23;
            this.label2.Text = "Name";
            // 
            // CreateNewProfile
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(406, 103);
            this.ControlBox = false;
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CreateProfile";
            this.Text = "Create Profile";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public CreateNewProfile()
            : base()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only an exactly empty text is refused, so whitespace passes.
            if (txtName.Text == string.Empty)
            {
                // Each failed check returns before any action is built, leaving the dialog open
                // for correction.
                MessageBox.Show("Name is required.");
                return;
            }
            if (txtDescription.Text == string.Empty)
            {
                MessageBox.Show("Description is required.");
                return;
            }

            // Actions take increasing Ordinal values. The throttle is always 0, optional steps
            // follow in the order below, and the conversion comes last. With commercial skipping
            // and captions on and nothing else, the order is throttle 0, FindCommercials 1,
            // ExtractCC 2, ConvertVideoFile 3.
            ActionCollection col = new ActionCollection();
            int ordinal = 0;

            // Name and description are stored exactly as typed, including any leading or trailing
            // spaces.
            col.Name = txtName.Text;
            col.Description = txtDescription.Text;

            try
            {
                FWThrottle throttle = new FWThrottle();
                throttle.Ordinal = ordinal++;
                col.Add(throttle);

                FindCommercials fc;
                if (_vc.SkipCommercials)
                {
                    fc = new FindCommercials();
                    fc.Ordinal = ordinal++;
                    col.Add(fc);
                }

                ExtractCC ecc;
                if (_includeCC)
                {
                    ecc = new ExtractCC();
                    ecc.Ordinal = ordinal++;
                    col.Add(ecc);
                }

                ExtraData extra;
                // The extra-data action is added only when forced stereo, a PRX path or an output
                // frame rate is set. Its settings go into one root element of data entries.
                if (_vc.ForceStereo || !string.IsNullOrEmpty(_vc.PrxPath) || _vc.OutFrameRate != 0)
                {
                    extra = new ExtraData();


                    // For example, forced stereo and a frame rate of 29.97 give a root holding
                    // ForceStereo, OutFrameRate 29.97 and X264Profile entries.
                    StringBuilder s = new StringBuilder();
                    s.Append("<root>");
                    if (_vc.ForceStereo)
                    {
                        s.Append(@"<data name=""ForceStereo"" type=""bool"" value=""true""/>");
                    }
                    if (!string.IsNullOrEmpty(_vc.PrxPath))
                    {
                        // The PRX path entry is written only for the MKV container. A PRX path on
                        // another container with nothing else set still adds the action, but with
                        // an empty root.
                        if(_vc.TargetContainer == zaltania.AdvancedActions.Container.MKV)
                            s.AppendFormat(@"<data name=""PrxPath"" value=""{0}""/>", _vc.PrxPath);
                    }
                    if (_vc.OutFrameRate != 0)
                    {
                        // Formatting with the invariant culture on both sides keeps a rate such as
                        // 29.97 written with a dot, even under a culture that uses a decimal
                        // comma.
                        s.AppendFormat(CultureInfo.InvariantCulture, @"<data name=""OutFrameRate"" type=""double"" value=""{0}""/>", XmlConvert.ToDouble(_vc.OutFrameRate.ToString(CultureInfo.InvariantCulture)));
                    }
                    // The x264 profile entry shares the frame-rate condition, so it appears only
                    // when OutFrameRate is nonzero. The enum is written as its integer value.
                    if (_vc.OutFrameRate != 0)
                    {
                        s.AppendFormat(@"<data name=""X264Profile"" type=""int"" value=""{0}""/>", XmlConvert.ToInt32(((int)_vc.x264Config.profile).ToString()));
                    }

                    s.Append(@"</root>");

                    extra.XmlConfig = s.ToString();

                    // The ordinal is taken after the XML is built, which still places this action
                    // before the audio and conversion steps.
                    extra.Ordinal = ordinal++;
                    col.Add(extra);
                }

                // added preferred audio actions
                SetPreferredAudio prefaudio;
                // Added when a preferred audio type other than MediaSubType.Null or a positive
                // language is set. Language stays unset when only the type is chosen.
                if (_vc.PreferredAudioType != MediaSubType.Null || _vc.PreferredLanguage > 0)
                {
                    prefaudio = new SetPreferredAudio();
                    // When only a language is set, the type passed here is MediaSubType.Null.
                    prefaudio.AudioType = SetPreferredAudio.MediaSubTypeToName(_vc.PreferredAudioType);
                    if (_vc.PreferredLanguage > 0)
                    {
                        // PreferredLanguage is used as a culture identifier. An unknown one makes
                        // the CultureInfo constructor throw, which is reported as a configuration
                        // error, and nothing is saved.
                        prefaudio.Language = new CultureInfo(_vc.PreferredLanguage).Name;
                    }
                    prefaudio.Ordinal = ordinal++;
                    col.Add(prefaudio);
                }

                // Always added. Nothing is added after it, so its ordinal is the highest one given
                // out.
                ConvertVideoFile cvFile = new ConvertVideoFile();
                cvFile.Ordinal = ordinal++;
                cvFile.VideoFormat = _vc.VideoFormat;
                cvFile.AudioFormat = _vc.AudioFormat;
                cvFile.Resize = _vc.Resize;
                // The skip flag is copied onto the conversion as well, alongside the separate
                // FindCommercials action added earlier.
                cvFile.SkipCommercials = _vc.SkipCommercials;
                // Numeric settings are stored on the action as strings in the current culture's
                // format.
                cvFile.CropLeft = _vc.CropLeft.ToString();
                cvFile.CropRight = _vc.CropRight.ToString();
                cvFile.CropTop = _vc.CropTop.ToString();
                cvFile.CropBottom = _vc.CropBottom.ToString();
                cvFile.Width = _vc.Width.ToString();    
                cvFile.Height = _vc.Height.ToString();
                cvFile.BitRate = _vc.AudioBitRate.ToString();
                cvFile.JointStereo = _vc.JointStereo;
                cvFile.AudioVBRMin = _vc.AudioVbrMin.ToString();
                cvFile.AudioVBRMax = _vc.AudioVbrMax.ToString();
                cvFile.x264Level = _vc.x264Config.level;
                cvFile.x264ParallelEncoding = _vc.x264Config.parallel;
                cvFile.x264CABAC = _vc.x264Config.cabac;
                cvFile.x264InterlacedCoding = _vc.x264Config.interlaced;
                cvFile.x264DeblockingFilter = _vc.x264Config.deblocking;
                cvFile.x264DeblockStrengh = _vc.x264Config.deblock_strength;
                cvFile.x264AUDelimiters = _vc.x264Config.au_delimiters;
                cvFile.x264AnnexBOutput = _vc.x264Config.annexb;
                cvFile.x264ReferenceFrames = _vc.x264Config.reference_frames;
                // Key-frame intervals, bitrate, tolerance and QP limits are kept as strings, while
                // level, partitions and similar settings are copied with their own types.
                cvFile.x264MinKeyFrameInterval = _vc.x264Config.key_int_min.ToString();
                cvFile.x264MaxKeyFrameInterval = _vc.x264Config.key_int_max.ToString();
                cvFile.x264BFrames = _vc.x264Config.bframes;
                cvFile.x264RateControlMethod = _vc.x264Config.rcmethod;
                cvFile.x264Bitrate = _vc.x264Config.bitrate_kbps.ToString();
                cvFile.x264TolerancePct = _vc.x264Config.tolerance_percent.ToString();
                cvFile.x264QPMin = _vc.x264Config.qp_min.ToString();
                cvFile.x264QPMax = _vc.x264Config.qp_max.ToString();
                cvFile.x264QPConstant = _vc.x264Config.const_qp.ToString();
                cvFile.x264IntraPartitions = _vc.x264Config.partitions_intra;
                cvFile.x264InterPartitions = _vc.x264Config.partitions_inter;
                cvFile.x264SubpixelRefine = _vc.x264Config.subpixel_refine;
                // AAC and MP3 settings are copied whatever audio format is chosen.
                cvFile.AacVersion = _vc.AacConfig.version;
                cvFile.AacObject = _vc.AacConfig.object_type;
                cvFile.AacOutput = _vc.AacConfig.output_type;
                cvFile.Mp3Mode = _vc.Mp3Config.mode;
                cvFile.Mp3Quality =_vc.Mp3Config.quality;
                cvFile.SingleMux = true;    // default (single-click) always does single-mux
                // This is the same container that decides whether the PRX path entry was written.
                cvFile.TargetContainer = _vc.TargetContainer;
                cvFile.PreferredFilters = _vc.PreferredFilters;
                col.Add(cvFile);



                // Saved before Close so a failing save lands in the catch below and leaves the
                // dialog open with the entered name and description.
                lows.SaveProfile(col);

                Close();
            }
            catch (Exception err)
            {
                // The exception message fills the format argument. The name and description stay
                // in place for another try.
                Form1.ErrorMessage("Configuration Error: {0}", err.Message);
            }
        }

        /// <summary>
        /// Entry point for this dialog because it supplies the converter whose settings are saved.
        /// Opening through the plain ShowDialog leaves _vc null, and OK then fails inside the try
        /// with a configuration error.
        /// </summary>
        public void ShowDialog(IWin32Window parent, VideoConverter vc, bool includeCC)
        {
            // Both fields are set before the modal call so that btnOK_Click sees them.
            _vc = vc;
            _includeCC = includeCC;
            // This resolves to the base Form.ShowDialog(IWin32Window) and blocks until Close is
            // called.
            ShowDialog(parent);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving. The button's Cancel DialogResult also ends the modal loop.
            Close();
        }

    }
}

/*
 * Shows a file's streams in a tree. ShowDialog picks a FileInformation reader, FillStreams turns
 * each StreamInfo into a node with child lines for the details it carries, and only then is the
 * modal form shown. Reading happens before the form appears, so an exception from either reader
 * reaches the caller and no dialog opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DirectShowLib;
using zaltaNia.DvrmsToolbox.Shared;

namespace zaltaNia.DvrmsToolbox.DTBVideoEditor
{
    /// <summary>
    /// Modal dialog listing the streams of a file as FileInformation reads them: DirectShow for
    /// SBE recordings, MediaInfo for everything else (as Form1 does).
    /// </summary>
    public class MediaInfoDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView tvStreams;
        private System.Windows.Forms.Button btnOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tvStreams = new System.Windows.Forms.TreeView();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tvStreams
            // 
            this.tvStreams.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvStreams.Location = new System.Drawing.Point(12, 12);
            this.tvStreams.Name = "tvStreams";
            this.tvStreams.Size = new System.Drawing.Size(460, 380);
            this.tvStreams.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(397, 400);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // MediaInfoDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(484, 435);
            this.Controls.Add(this.tvStreams);
            this.Controls.Add(this.btnOK);
            this.MinimizeBox = false;
            this.Name = "MediaInfoDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Media Info";
            this.ResumeLayout(false);
        }

        public MediaInfoDialog()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the file's streams and shows them, one node per stream.
        /// </summary>
        public void ShowDialog(IWin32Window parent, string file)
        {
            Dictionary<int, StreamInfo> streams;
            if (Wellenor.Common.BaseSettings.ValidateSbeFile(file, false))
            {
                streams = FileInformation.GetFileInfoDS(file).MediaTypes;
            }
            else
            {
                streams = FileInformation.GetFileInfoMI(file);
            }

            // The title and tree are filled before the modal loop starts, so the form first paints
            // with its content.
            Text = string.Format("Media Info - {0}", Path.GetFileName(file));
            FillStreams(streams);
            ShowDialog(parent);
        }

        private void FillStreams(Dictionary<int, StreamInfo> streams)
        {
            // BeginUpdate and EndUpdate bracket every node change, ExpandAll included, so the tree
            // redraws once.
            tvStreams.BeginUpdate();
            tvStreams.Nodes.Clear();

            // Streams are indexed by position, so keys must run 0..Count-1, as both
            // FileInformation readers produce them; a gap would throw KeyNotFoundException.
            for (int i = 0; i < streams.Count; i++)
            {
                StreamInfo si = streams[i];
                // TrimEnd drops the trailing space left when SimpleType is empty, so "2: Audio "
                // becomes "2: Audio".
                TreeNode node = tvStreams.Nodes.Add(string.Format("{0}: {1} {2}", i, MediaTypeName(si.MediaType), si.SimpleType).TrimEnd());

                // Only a non-empty subtype is listed; ReadStream never sets one.
                if (si.SubType != Guid.Empty)
                {
                    node.Nodes.Add(string.Format("Subtype: {0}", si.SubType.ToString("B").ToUpperInvariant()));
                }
                if (si.Duration > 0)
                {
                    // A duration of 5400 shows as "Duration: 5400.000 s".
                    node.Nodes.Add(string.Format("Duration: {0:0.000} s", si.Duration));
                }
                if (si.VideoInfo != null && si.VideoInfo.BmiHeader != null && si.VideoInfo.BmiHeader.Width > 0)
                {
                    // A negative height, as top-down bitmaps use, is shown as its absolute value,
                    // so -480 reads as 480.
                    node.Nodes.Add(string.Format("Size: {0} x {1}", si.VideoInfo.BmiHeader.Width, Math.Abs(si.VideoInfo.BmiHeader.Height)));
                }
                if (si.FrameRate > 0)
                {
                    node.Nodes.Add(string.Format("Frame rate: {0:0.###}{1}", si.FrameRate, si.IsInterlaced ? " (interlaced)" : string.Empty));
                }
                if (si.AudioInfo != null && si.AudioInfo.nChannels > 0)
                {
                    node.Nodes.Add(string.Format("Channels: {0}, {1} Hz", si.AudioInfo.nChannels, si.AudioInfo.nSamplesPerSec));
                }
                if (si.Language != null)
                {
                    node.Nodes.Add(string.Format("Language: {0}", si.Language.EnglishName));
                }
                foreach (AsfMetadataItem item in si.OtherInfo)
                {
                    node.Nodes.Add(string.Format("{0}: {1}", item.Name, item.Value));
                }
            }

            // The tree is empty when the reader found nothing, for example when MediaInfo cannot
            // open the file.
            if (tvStreams.Nodes.Count == 0)
            {
                tvStreams.Nodes.Add("No streams found");
            }

            tvStreams.ExpandAll();
            tvStreams.EndUpdate();
        }

        /// <summary>
        /// Names four major types; any other GUID is shown in braces format, upper-cased.
        /// </summary>
        private static string MediaTypeName(Guid mediaType)
        {
            if (mediaType == MediaType.Video)
                return "Video";
            if (mediaType == MediaType.Audio)
                return "Audio";
            if (mediaType == MediaType.Stream)
                return "Stream";
            if (mediaType == MediaType.Subtitle)
                return "Subtitle";
            return mediaType.ToString("B").ToUpperInvariant();
        }
    }
}

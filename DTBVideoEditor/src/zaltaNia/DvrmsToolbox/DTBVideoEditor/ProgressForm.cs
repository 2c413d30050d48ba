/*
 * Runs a VideoConverter off the UI thread behind a modal progress bar. ShowDialog stores the
 * converter and subscribes to ProgressChanged before showing; OnShown then starts a background
 * thread that calls Convert. Progress events are posted to the UI thread with BeginInvoke and
 * clamped into the bar. The end of the conversion is marshaled back with Invoke to report any
 * error and close the form, which returns from base.ShowDialog so the handler can be removed and
 * _converter cleared.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Wellenor.Common;
using zaltania.AdvancedActions;

namespace zaltaNia.DvrmsToolbox.DTBVideoEditor
{
    /// <summary>
    /// Modal dialog that runs a VideoConverter on a worker thread and shows its progress; it
    /// closes when the conversion ends, after showing the error when it failed.
    /// </summary>
    public class ProgressForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar bar;

        /// <summary>
        /// Set only while ShowDialog runs; the worker thread reads it, so it must be assigned
        /// before the form is shown.
        /// </summary>
        private VideoConverter _converter;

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
            this.components = new System.ComponentModel.Container();
            this.bar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // bar
            // 
            this.bar.Location = new System.Drawing.Point(12, 6);
            this.bar.Name = "bar";
            this.bar.Size = new System.Drawing.Size(367, 29);
            this.bar.TabIndex = 1;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 49);
            this.ControlBox = false;
            this.Controls.Add(this.bar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Converting";
            this.ResumeLayout(false);
        }

        public ProgressForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the conversion and blocks until it has ended.
        /// </summary>
        public void ShowDialog(IWin32Window parent, VideoConverter converter)
        {
            if (converter == null)
                throw new ArgumentNullException("converter");

            _converter = converter;
            Text = string.Format("Converting {0}", Path.GetFileName(converter.OutputFilePath));
            _converter.ProgressChanged += new ProgressChangedEventHandler(converter_ProgressChanged);

            try
            {
                base.ShowDialog(parent);
            }
            finally
            {
                // A new delegate for the same target and method removes the earlier one, since
                // delegates compare by target and method.
                _converter.ProgressChanged -= new ProgressChangedEventHandler(converter_ProgressChanged);
                _converter = null;
            }
        }

        /// <summary>
        /// The conversion starts once the dialog is shown, so its end always finds the form open.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            Thread worker = new Thread(new ThreadStart(Convert));
            // A background thread does not keep the process alive if the application exits while
            // it runs.
            worker.IsBackground = true;
            worker.Start();
        }

        private void Convert()
        {
            Exception error = null;

            try
            {
                _converter.Convert();
            }
            catch (Exception ex)
            {
                // Every exception is caught, so the form is closed in all cases.
                error = ex;
            }

            // Invoke holds the worker until the error box is dismissed and the form closes.
            this.Invoke(new Action<Exception>(ConversionComplete), error);
        }

        private void ConversionComplete(Exception error)
        {
            if (error != null)
            {
                MessageBox.Show(this, error.Message, System.Reflection.Assembly.GetEntryAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Close();
        }

        private void converter_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BeginInvoke queues the update without waiting, so the thread raising the event is
            // not held.
            this.BeginInvoke(new Action<int>(ShowProgress), e.ProgressPercentage);
        }

        private void ShowProgress(int percent)
        {
            // The bar's range is 0 to 100 by default and a value outside it would throw, so 105
            // shows as 100 and -3 as 0.
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, percent));
        }
    }
}

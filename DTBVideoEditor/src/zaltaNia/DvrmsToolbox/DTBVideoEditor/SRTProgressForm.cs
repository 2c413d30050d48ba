/*
 * Shows a modal dialog while a BaseAction runs in the background through a BaseActionRunner, and
 * closes the dialog when the runner reports completion. ShowDialog wires up the completion
 * handler, starts the timer, creates the handle, starts the job and then blocks in the modal loop.
 * The bar is moved only by the timer, so it shows activity, not real progress.
 */
using System;
using System.Windows.Forms;
using zaltaNia.DvrmsToolbox.Shared;
using Wellenor.Common;

namespace zaltaNia.DvrmsToolbox.DTBVideoEditor
{
    public class SRTProgressForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar bar;
        private System.Windows.Forms.Timer tmMoveStatus;

        /// <summary>
        /// Set in ShowDialog and cleared in OnClosing, so a completion that arrives after closing
        /// cannot call Close again.
        /// </summary>
        Wellenor.Common.BaseActionRunner _converter;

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
            this.tmMoveStatus = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // bar
            // 
            this.bar.Location = new System.Drawing.Point(12, 6);
            this.bar.Name = "bar";
            this.bar.Size = new System.Drawing.Size(367, 29);
            this.bar.TabIndex = 1;
            // 
            // tmMoveStatus
            // 
            this.tmMoveStatus.Interval = 1000;
            this.tmMoveStatus.Tick += new System.EventHandler(this.tmMoveStatus_Tick);
            // 
            // SRTProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 49);
            this.ControlBox = false;
            this.Controls.Add(this.bar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SRTProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Extracting SRT";
            this.ResumeLayout(false);
        }

        public SRTProgressForm()
            : base()
        {
            InitializeComponent();
        }

        public void ShowDialog(IWin32Window parent, BaseAction runMe)
        {
            if (runMe == null)
                throw new ArgumentNullException("runMe");

            try
            {
                // Replaces the "Extracting SRT" title that InitializeComponent set.
                Text = runMe.ToString();

                // show the progress dialog:
                _converter = new Wellenor.Common.BaseActionRunner(runMe);
                _converter.ConversionComplete += new ConversionCompletedEventHandler(converter_ConversionComplete);

                tmMoveStatus.Enabled = true;
                // The handle is made first, so that a job that ends before the dialog shows still
                // has its completion invoked on this thread, where the dialog's loop runs it.
                CreateHandle();

                // The job must start before base.ShowDialog, because that call blocks until the
                // form closes.
                _converter.RunAsync();
                base.ShowDialog(parent);
            }
            catch (Exception ex)
            {
                // Errors during setup or the modal loop are shown in a message box titled with the
                // entry assembly's name, and the method then returns normally.
                MessageBox.Show(parent, ex.Message, System.Reflection.Assembly.GetEntryAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (_converter != null)
            {
                _converter.ConversionComplete -= new ConversionCompletedEventHandler(converter_ConversionComplete);
                _converter = null;
            }

            base.OnClosing(e);
        }


        private void converter_ConversionComplete(object sender, ConversionCompletedEventArgs e)
        {
            // Completion may be raised on the runner's thread, so the handler re-enters itself on
            // the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new ConversionCompletedEventHandler(converter_ConversionComplete), sender, e);
                return;
            }

            tmMoveStatus.Enabled = false;

            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, System.Reflection.Assembly.GetEntryAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Close();
        }

        private void tmMoveStatus_Tick(object sender, EventArgs e)
        {
            // The timer ticks once a second. Starting from 0, the bar reaches 100 after 100 ticks,
            // then resets to 1, so each later cycle takes about 100 seconds.
            if (bar.Value != 100)
                bar.Increment(1);
            else
                bar.Value = 1;
        }
    }
}

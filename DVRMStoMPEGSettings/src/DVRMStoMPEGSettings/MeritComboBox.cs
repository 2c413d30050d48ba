using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MERIT=zaltaNia.DvrmsToolbox.Shared.Merit;
using zaltaNia.DvrmsToolbox.Shared;

namespace DVRMStoMPEGSettings
{
    public class MeritComboBox : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ComboBox cbMerit;
        private System.Windows.Forms.Label lblTitle;

        /// <summary>
        /// Loads a Merit Combo box. The CLSID for the filter needs to be specified
        /// the label is also set with the Filter Name
        /// </summary>
        public MeritComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cbMerit = new System.Windows.Forms.ComboBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbMerit
            // 
            this.cbMerit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMerit.FormattingEnabled = true;
            this.cbMerit.Location = new System.Drawing.Point(14, 25);
            this.cbMerit.Name = "cbMerit";
            this.cbMerit.Size = new System.Drawing.Size(147, 21);
            this.cbMerit.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(3, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(33, 13);
            this.lblTitle.TabIndex = 35;
            this.lblTitle.Text = "Merit:";
            // 
            // MeritComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.cbMerit);
            this.Name = "MeritComboBox";
            this.Size = new System.Drawing.Size(166, 52);
            this.Load += new System.EventHandler(this.MeritComboBox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Call to save the data
        /// </summary>
        public void Save()
        {
            // Nothing is written unless FilterClsid was set and an entry is chosen in the list.
            if (!string.IsNullOrEmpty(filterClsid) && !string.IsNullOrEmpty(cbMerit.Text))
            {
                try
                {
                    // The list is filled from Enum.GetNames on this same enum, so its text always
                    // parses back to a defined name.
                    MERIT m = (zaltaNia.DvrmsToolbox.Shared.Merit)Enum.Parse(typeof(zaltaNia.DvrmsToolbox.Shared.Merit), cbMerit.Text);
                    // Only a change from the value read at load is written back, so saving an
                    // untouched control does nothing.
                    if (m != initialValue) FilterManager.ChangeMerit(filterClsid, m);
                }
                catch (Exception e)
                {
                    // Any parse or write failure is shown here and Save still returns normally;
                    // the exception message is passed as the caption.
                    MessageBox.Show(string.Format("Error Setting Merit for {0}", filterClsid), e.Message); 
                }
            }
        }



        /// <summary>
        /// Stores CLSID of the Filter to be stored
        /// </summary>
        private string filterClsid = string.Empty;

        /// <summary>
        /// Stores the name of the filter
        /// </summary>
        private string filterName = string.Empty;

        /// <summary>
        /// CLSID (as a string) of the Filter to be configured
        /// </summary>
        public string FilterClsid
        {
            set { filterClsid = value; }
            get { return filterClsid; }

        }

        /// <summary>
        /// Name of the Filter to be configured
        /// </summary>
        public string FilterName
        {
            set { filterName = value; }
            get { return filterName; }
        }

        private void MeritComboBox_Load(object sender, EventArgs e)
        {
            //Set the DataSource to Merit values
            cbMerit.DataSource = Enum.GetNames(typeof(MERIT));

            if (!string.IsNullOrEmpty(filterClsid))
            {
                // FilterClsid must be set before the control loads; the value read here is what
                // Save compares against.
                initialValue = FilterManager.GetMerit(filterClsid);

                // A zero, negative or unnamed value shows no entry, so Save leaves it unless an
                // entry is chosen.
                if ((int)initialValue > 0)
                {
                    //Show the current merit value of the filter
                    cbMerit.Text = Enum.GetName(typeof(MERIT), initialValue);
                }         
                if (!Enum.IsDefined(typeof(MERIT), initialValue)) cbMerit.SelectedIndex = -1;
            }

            if (!string.IsNullOrEmpty(filterName))
            {
                lblTitle.Text = filterName;
            }

        }

        /// <summary>
        /// Stays at the enum default when no CLSID was set at load.
        /// </summary>
        private MERIT initialValue;

    
    }
}

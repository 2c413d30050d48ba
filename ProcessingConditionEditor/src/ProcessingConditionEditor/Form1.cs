/*
 * A Windows Forms editor over one in-memory list, conditions, which the list box only mirrors: Add
 * and Remove change that list first, then ShowConditions clears the box and re-adds every item, so
 * both keep the same order. Nothing is stored until Save is clicked, so closing the form discards
 * unsaved edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Wellenor.Common;

namespace ProcessingConditionEditor
{
	/// <summary>
	/// Lists the processing conditions (lows.GetConditions), adds and removes them, and saves the
	/// list with lows.SaveConditions. The conditions are tried in the listed order.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lbConditions;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtPattern;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbProfile;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		private List<ProcessingCondition> conditions;

		public Form1()
		{
			InitializeComponent();

			// The combo box is Sorted, so profile names show alphabetically, whatever order
			// GetProfiles returns them in.
			foreach (DictionaryEntry de in lows.GetProfiles())
			{
				cbProfile.Items.Add(((ActionCollection)de.Value).Name);
			}
			// With no profiles nothing is selected, and Add then stores an empty profile name.
			if (cbProfile.Items.Count > 0)
			{
				cbProfile.SelectedIndex = 0;
			}

			conditions = lows.GetConditions();
			ShowConditions();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbConditions = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtPattern = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cbProfile = new System.Windows.Forms.ComboBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// lbConditions
			// 
			this.lbConditions.Location = new System.Drawing.Point(8, 8);
			this.lbConditions.Name = "lbConditions";
			this.lbConditions.Size = new System.Drawing.Size(456, 160);
			this.lbConditions.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 176);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Pattern";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPattern
			// 
			this.txtPattern.Location = new System.Drawing.Point(64, 176);
			this.txtPattern.Name = "txtPattern";
			this.txtPattern.Size = new System.Drawing.Size(400, 20);
			this.txtPattern.TabIndex = 2;
			this.toolTip1.SetToolTip(this.txtPattern, "File names the profile is used for, e.g. \"*.dvr-ms;News*\"");
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 202);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Profile";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbProfile
			// 
			this.cbProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbProfile.Location = new System.Drawing.Point(64, 202);
			this.cbProfile.Name = "cbProfile";
			this.cbProfile.Size = new System.Drawing.Size(400, 21);
			this.cbProfile.Sorted = true;
			this.cbProfile.TabIndex = 4;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(8, 232);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 5;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(89, 232);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(75, 23);
			this.btnRemove.TabIndex = 6;
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(308, 232);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 7;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(389, 232);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 264);
			this.Controls.Add(this.lbConditions);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtPattern);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cbProfile);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Form1";
			this.Text = "Processing Condition Editor";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new Form1());
		}

		private void ShowConditions()
		{
			lbConditions.Items.Clear();
			foreach (ProcessingCondition condition in conditions)
			{
				lbConditions.Items.Add(condition);
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			ProcessingCondition condition = new ProcessingCondition();
			// Neither field is checked, so empty patterns and duplicate conditions are added as
			// given.
			condition.Pattern = txtPattern.Text;
			condition.Profile = cbProfile.Text;
			conditions.Add(condition);
			ShowConditions();
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			if (lbConditions.SelectedItem != null)
			{
				// The box holds the same objects as conditions, so the selected item is the one
				// removed.
				conditions.Remove((ProcessingCondition)lbConditions.SelectedItem);
				ShowConditions();
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			lows.SaveConditions(conditions);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}

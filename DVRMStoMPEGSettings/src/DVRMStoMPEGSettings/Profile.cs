/*
 * Edits work on the controls, not on the collection: the list box holds the action objects
 * themselves and the combo holds ActionType wrappers of the types GetActionTypes finds. Add,
 * Remove, Up, Down and Configure change only the list box. btnOK_Click then clears the
 * ActionCollection, re-adds the listed actions with Ordinal set to their position and saves.
 * ConfigurePlugin receives the action object itself, so it works on the same objects the
 * collection holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Wellenor.Common;

namespace DVRMStoMPEGSettings
{
    /// <summary>
    /// Edits one profile: its name, description and ordered actions. Actions are added from the
    /// public action types of the plug-in assemblies in the program's folder and configured with
    /// ConfigurePlugin. OK saves the profile with lows.SaveProfile; Cancel leaves the file as it
    /// was.
    /// </summary>
    public class Profile : Form
    {
        /// <summary>
        /// The collection being edited; its contents are replaced only in btnOK_Click.
        /// </summary>
        private ActionCollection profile;

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblActions;
        private System.Windows.Forms.ListBox lbActions;
        private System.Windows.Forms.ComboBox cbActionTypes;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <param name="profile">The profile to edit; null for a new one.</param>
        public Profile(ActionCollection profile)
        {
            // A null argument starts a fresh ActionCollection, so the rest of the form never tests
            // for null.
            this.profile = profile == null ? new ActionCollection() : profile;

            InitializeComponent();

            this.txtName.Text = this.profile.Name;
            this.txtDescription.Text = this.profile.Description;
            foreach (BaseAction action in this.profile)
            {
                this.lbActions.Items.Add(action);
            }
            foreach (Type actionType in GetActionTypes())
            {
                this.cbActionTypes.Items.Add(new ActionType(actionType));
            }
            // Selecting index 0 of an empty combo would throw, so the first type is chosen only
            // when at least one was found.
            if (this.cbActionTypes.Items.Count > 0)
            {
                this.cbActionTypes.SelectedIndex = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblActions = new System.Windows.Forms.Label();
            this.lbActions = new System.Windows.Forms.ListBox();
            this.cbActionTypes = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(8, 11);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(80, 16);
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(92, 8);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(360, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(8, 37);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(80, 16);
            this.lblDescription.Text = "Description:";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(92, 34);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(360, 20);
            this.txtDescription.TabIndex = 1;
            // 
            // lblActions
            // 
            this.lblActions.Location = new System.Drawing.Point(8, 63);
            this.lblActions.Name = "lblActions";
            this.lblActions.Size = new System.Drawing.Size(80, 16);
            this.lblActions.Text = "Actions:";
            // 
            // lbActions
            // 
            this.lbActions.Location = new System.Drawing.Point(92, 60);
            this.lbActions.Name = "lbActions";
            this.lbActions.Size = new System.Drawing.Size(360, 160);
            this.lbActions.TabIndex = 2;
            this.lbActions.DoubleClick += new System.EventHandler(this.btnConfigure_Click);
            // 
            // cbActionTypes
            // 
            this.cbActionTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActionTypes.Location = new System.Drawing.Point(92, 228);
            this.cbActionTypes.Name = "cbActionTypes";
            this.cbActionTypes.Size = new System.Drawing.Size(360, 21);
            this.cbActionTypes.TabIndex = 3;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(460, 227);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(460, 60);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 5;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(460, 89);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(75, 23);
            this.btnUp.TabIndex = 6;
            this.btnUp.Text = "Up";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(460, 118);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(75, 23);
            this.btnDown.TabIndex = 7;
            this.btnDown.Text = "Down";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnConfigure
            // 
            this.btnConfigure.Location = new System.Drawing.Point(460, 147);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(75, 23);
            this.btnConfigure.TabIndex = 8;
            this.btnConfigure.Text = "Configure";
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(379, 265);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(460, 265);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            // 
            // Profile
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(545, 298);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblActions);
            this.Controls.Add(this.lbActions);
            this.Controls.Add(this.cbActionTypes);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnConfigure);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Profile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Profile";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The public, creatable BaseAction types of the assemblies in the program's folder, by
        /// full name. An assembly that cannot be loaded is passed over.
        /// </summary>
        private static List<Type> GetActionTypes()
        {
            List<Type> types = new List<Type>();

            foreach (string file in Directory.GetFiles(lows.AppPath, "*.dll"))
            {
                Type[] assemblyTypes;
                try
                {
                    // A DLL that is not a .NET assembly throws here and is skipped; a partly
                    // loadable assembly still yields the types that did load.
                    assemblyTypes = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // This array has null entries for the types that failed to load, which the
                    // null test below skips.
                    assemblyTypes = ex.Types;
                }
                catch (Exception)
                {
                    continue;
                }

                foreach (Type type in assemblyTypes)
                {
                    // IsPublic is false for nested types, so only top-level public classes
                    // qualify. IsSubclassOf excludes BaseAction itself, and the parameterless
                    // constructor is what btnAdd_Click calls through Activator.CreateInstance.
                    if (type != null && type.IsPublic && !type.IsAbstract && type.IsSubclassOf(typeof(BaseAction)) && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        types.Add(type);
                    }
                }
            }

            // Sorting ordinally by FullName matches the text ActionType shows, so the combo lists
            // types by code-point order.
            types.Sort(delegate(Type a, Type b) { return string.CompareOrdinal(a.FullName, b.FullName); });
            return types;
        }

        /// <summary>
        /// Adds a new action of the chosen type at the end.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            ActionType actionType = this.cbActionTypes.SelectedItem as ActionType;
            if (actionType != null)
            {
                this.lbActions.Items.Add(Activator.CreateInstance(actionType.Type));
                // Selecting the new item lets Configure act on it straight away.
                this.lbActions.SelectedIndex = this.lbActions.Items.Count - 1;
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then nothing is removed.
            if (this.lbActions.SelectedIndex >= 0)
            {
                this.lbActions.Items.RemoveAt(this.lbActions.SelectedIndex);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            this.MoveSelected(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            this.MoveSelected(1);
        }

        /// <summary>
        /// Moves the selected action by offset places; it stays selected.
        /// </summary>
        private void MoveSelected(int offset)
        {
            int index = this.lbActions.SelectedIndex;
            // Moves that would leave the list are ignored. With three items, Up on index 0 or Down
            // on index 2 does nothing, while Up on index 2 removes the item and reinserts it at
            // index 1, which is then selected.
            if (index >= 0 && index + offset >= 0 && index + offset < this.lbActions.Items.Count)
            {
                object action = this.lbActions.Items[index];
                this.lbActions.Items.RemoveAt(index);
                this.lbActions.Items.Insert(index + offset, action);
                this.lbActions.SelectedIndex = index + offset;
            }
        }

        /// <summary>
        /// Opens ConfigurePlugin on the selected action; the list shows its text again afterwards.
        /// </summary>
        private void btnConfigure_Click(object sender, EventArgs e)
        {
            int index = this.lbActions.SelectedIndex;
            if (index >= 0)
            {
                // Items come only from the profile or from btnAdd_Click, so every item is a
                // BaseAction and this cast holds. A double-click on the list also arrives here.
                BaseAction action = (BaseAction)this.lbActions.Items[index];
                using (ConfigurePlugin configure = new ConfigurePlugin(action))
                {
                    configure.ShowDialog(this);
                }
                // Assigning the same object back to its slot is what makes the ListBox call
                // ToString again.
                this.lbActions.Items[index] = action;
            }
        }

        /// <summary>
        /// Writes the name, description and actions (numbered in list order) into the profile and
        /// saves it. A profile needs a name, since the name is its file name.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Whitespace-only names are rejected, since "   " trims to length 0, and the dialog
            // stays open.
            if (this.txtName.Text.Trim().Length == 0)
            {
                MessageBox.Show("Enter a name for the profile.");
                return;
            }

            this.profile.Name = this.txtName.Text.Trim();
            this.profile.Description = this.txtDescription.Text;
            // Clearing first drops actions that were removed from the list; Ordinal becomes the
            // 0-based list position.
            this.profile.Clear();
            for (int i = 0; i < this.lbActions.Items.Count; i++)
            {
                BaseAction action = (BaseAction)this.lbActions.Items[i];
                action.Ordinal = i;
                this.profile.Add(action);
            }

            try
            {
                lows.SaveProfile(this.profile);
            }
            catch (Exception ex)
            {
                // When saving fails, the inner exception's message is preferred and the dialog
                // stays open, but the profile object already holds the new name and actions.
                MessageBox.Show(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                return;
            }

            // btnOK has no DialogResult of its own, so it is set here; Cancel closes through
            // btnCancel's DialogResult with no handler.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// An action type in the list of types that can be added, shown by its full name.
        /// </summary>
        private class ActionType
        {
            public ActionType(Type type)
            {
                this.Type = type;
            }

            /// <summary>
            /// The wrapped type; ToString supplies its full name as the combo text.
            /// </summary>
            public Type Type { get; private set; }

            public override string ToString()
            {
                return this.Type.FullName;
            }
        }
    }
}

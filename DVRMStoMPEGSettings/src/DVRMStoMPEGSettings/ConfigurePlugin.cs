/*
 * Builds a settings dialog at load time by reflecting over the public instance properties and
 * methods of the BaseAction given to the constructor. AddPropertyControls adds one editor row per
 * writable, non-hidden property, choosing a combo box, check box or text box from the property
 * type and its PluginConfigure attribute, and AddMethodButtons adds one button per method marked
 * as a button. Every row goes into plContainer at the shared vIndex cursor and takes the next
 * TabIndexTracker value. Dependant properties are recorded in dependantProperties, which sets
 * Enabled states at load and again in the check box and combo box change handlers. OK matches each
 * control's Name to a property name and writes the value back to the action.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Wellenor.Common;

namespace DVRMStoMPEGSettings
{
    /// <summary>
    /// Configure Plugin Parameters
    /// </summary>
    public class ConfigurePlugin  : Form
    {

        /// <summary>
        /// Row geometry: labels are 150 wide, and input fields start 155 to the right of hIndex,
        /// leaving a 5 pixel gap after the label.
        /// </summary>
        private const int LABEL_SIZE = 150;
        private const int FIELD_OFFSET = 155;
        private const int FIELD_LENGTH = 280;

        /// <summary>
        /// Property used to increment control Tab indexes.
        /// Creates the index sequentially as it is accessed.
        /// </summary>
        private int TabIndexTracker
        {
            // Reading this property changes state: each get adds one and returns the new value.
            // Read it exactly once per control, because an extra read skips a number in the tab
            // order.
            get
            {
                ++_tabIndexTracker;
                return _tabIndexTracker;
            }
        }
        /// <summary>
        /// Starts at 0 so the first generated control gets tab index 1.
        /// </summary>
        private int _tabIndexTracker = 0;
         
        /// <summary>
        /// Creates the dialog for the given action.
        /// </summary>
        /// <param name="bAction">Action whose public properties are configured.</param>
        public ConfigurePlugin(BaseAction bAction)
        {
            // Stored before InitializeComponent because the Load handler, which builds all the
            // controls, reads the action through this field.
            this.bAction = bAction;

            InitializeComponent();

            // Set after InitializeComponent, so it replaces the designer's "Configure Action"
            // caption with the action's full type name.
            this.Text = string.Format("Configure - {0}", bAction.GetType().FullName);
        }

        private BaseAction bAction;

        /// <summary>
        /// Cancel button
        /// </summary>
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// OK Button.
        /// </summary>
        private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// Layout cursor shared by every builder method. Starting at y = 8, each field row adds
        /// addHeight, giving rows at 8, 29, 50 and so on. A button adds addHeight + 8 = 29.
        /// </summary>
        private int hIndex = 8;
        private int vIndex = 8;
        private int addHeight = 21;

        /// <summary>
        /// Pairs of tracked and changed property names. AddPropertyControls fills it, and
        /// cb_CheckedChanged and c_SelectedIndexChanged read it.
        /// </summary>
        private DependancyTrackerCollection dependantProperties = new DependancyTrackerCollection();

        private System.Windows.Forms.Panel plContainer;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Properly Dispose of our Objects.
        /// </summary>
        /// <param name="disposing">Indicates that we are Disposing.</param>  
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }          
            }

            base.Dispose(disposing);
        }

  
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.plContainer = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(385, 308);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1001;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(304, 308);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1000;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // plContainer
            // 
            this.plContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.plContainer.AutoScroll = true;
            this.plContainer.Location = new System.Drawing.Point(0, 0);
            this.plContainer.Name = "plContainer";
            this.plContainer.Size = new System.Drawing.Size(465, 302);
            this.plContainer.TabIndex = 1002;
            // 
            // ConfigurePlugin
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(467, 337);
            this.ControlBox = false;
            this.Controls.Add(this.plContainer);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ConfigurePlugin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Action";
            this.Load += new System.EventHandler(this.ConfigurePlugin_Load);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Uses the runtime type of o, not BaseAction. Without DeclaredOnly, inherited public
        /// instance properties are returned too.
        /// </summary>
        private PropertyInfo[] GetPublicProperties(object o)
        {
            Type t = o.GetType();
            const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public;
            return t.GetProperties(bindingFlags);
        }

        /// <summary>
        /// The result also includes property accessors and inherited Object methods. Only those
        /// carrying a PluginConfigure attribute are used later.
        /// </summary>
        private MethodInfo[] GetPublicMethods(object o)
        {
            Type t = o.GetType();
            const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public;
            return t.GetMethods(bindingFlags);
        }

        /// <summary>
        /// GetMethod by name alone throws AmbiguousMatchException if the action has more than one
        /// public overload with that name.
        /// </summary>
        private StringCollection GetMethodEnumValues(object o, string EnumMethod)
        {
            Type t = o.GetType();
            const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public;
            MethodInfo mi = t.GetMethod(EnumMethod, bindingFlags);
            if (mi != null) {
                // The method is always invoked on bAction with no arguments and its result must be
                // a StringCollection. Returns an empty one when no public instance method has that
                // name.
                return (StringCollection)mi.Invoke(this.bAction, null);
            }
            return new StringCollection();
        }

        private Type GetContextEnum(object o)
        {
            Type t = o.GetType();
            // Looks in the action's own assembly first, then in Wellenor.Plugins.dll under
            // lows.AppPath. Returns null if neither has a match.
            Type contextEnum = ExtractContextEnum(t.Assembly);
            if (contextEnum == null) {
                // Assembly.LoadFile throws if the file is missing. The exception escapes the Load
                // handler while a Context combo box is being built.
                Assembly a = Assembly.LoadFile(Path.Combine(lows.AppPath, "Wellenor.Plugins.dll"));
                contextEnum = ExtractContextEnum(a);
            }
            return contextEnum;
        }

        /// <summary>
        /// Returns the first enum type whose name contains "ContextValue", in the order GetTypes
        /// lists them, or null if none does.
        /// </summary>
        private Type ExtractContextEnum(Assembly sourceAssembly) {
            Type[] types = sourceAssembly.GetTypes();
            foreach (Type type in types) {
                if (type.Name.IndexOf("ContextValue") > -1 && type.IsEnum) {
                    return type;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs after AddPropertyControls, so buttons stack below the property rows. Only the first
        /// PluginConfigure attribute is read, and its ConfigType must equal Button exactly, not
        /// just include it.
        /// </summary>
        private void AddMethodButtons()
        {
            foreach (MethodInfo mInfo in this.GetPublicMethods(this.bAction)) {
                object[] attrArray = mInfo.GetCustomAttributes(typeof(PluginConfigure), true);
                if (attrArray.Length > 0) {
                    PluginConfigure attr = (PluginConfigure)attrArray[0];
                    if (attr.ConfigType == ConfigType.Button) {
                        Button btn = new Button();
                        // The button's Name is the method name, which b_Click uses to look the
                        // method up again.
                        btn.Name = mInfo.Name;
                        btn.Text = attr.DisplayName == string.Empty ? mInfo.Name : attr.DisplayName;
                        btn.Location = new Point(this.hIndex, this.vIndex);
                        this.vIndex+= this.addHeight+8;
                        btn.Size = new Size(100, 24);
                        btn.Click+=new EventHandler(b_Click);
                        btn.TabIndex = this.TabIndexTracker;
                        this.plContainer.Controls.Add(btn);
                    }
                }
            }
        }

        private void AddPropertyControls()
        {
            // create a label and then: text box, combo box or checkbox based on the property type.
            foreach (PropertyInfo pInfo in this.GetPublicProperties(this.bAction)) {
                object[] attrArray = pInfo.GetCustomAttributes(typeof(PluginConfigure), true);
                // Unattributed properties fall back to PluginConfigure.Empty, so they still get a
                // control unless Empty itself carries the Hidden flag.
                PluginConfigure attr = PluginConfigure.Empty;
                if (attrArray.Length > 0) {
                    attr = (PluginConfigure)attrArray[0];
                }
                // ConfigType is tested as a bit flag here, so Hidden combined with any other flag
                // still hides the property.
                if ((attr.ConfigType & ConfigType.Hidden) != ConfigType.Hidden) {
                    // Read-only properties get no control, but they can still be registered as
                    // Dependant further down.
                    if (pInfo.CanWrite) { 
                    
                        // Add label for the property
                        if (pInfo.PropertyType.BaseType == typeof(Enum)) {

                            // This branch covers every enum type, since each enum's BaseType is
                            // System.Enum.
                            Label lbl = new Label();
                            lbl.Name = "lbl" + pInfo.Name;
                            lbl.Text = attr.DisplayName==string.Empty?pInfo.Name:attr.DisplayName;
                            lbl.Location = new Point(this.hIndex, this.vIndex);
                            lbl.Size = new Size(ConfigurePlugin.LABEL_SIZE, 16);
                            this.plContainer.Controls.Add(lbl); 

                            //=>  COMBO BOX
                            // Find Options (Enum)
                            ComboBox cb = new ComboBox();
                            cb.Name = pInfo.Name;
                            // Items keep the enum's declaration order, because Sorted stays false.
                            foreach (string enumName in Enum.GetNames(pInfo.PropertyType)) {
                                cb.Items.Add(enumName);
                            }

                            foreach (string itemName in cb.Items) { 
                                // Enum.GetName returns null for a value with no single name, such
                                // as a combined flag, so nothing matches and the fallback below
                                // picks the first name.
                                if (itemName == Enum.GetName(pInfo.GetValue(this.bAction, null).GetType(), pInfo.GetValue(this.bAction, null) ))
                                {
                                    cb.SelectedItem = itemName; 
                                    break;
                                }
                            }
                            if (cb.SelectedItem == null) {
                                // Ensures OK always has a SelectedItem to parse for this combo
                                // box.
                                cb.SelectedIndex = 0;
                            }


                            cb.Location = new Point(this.hIndex+ConfigurePlugin.FIELD_OFFSET, this.vIndex);
                            cb.TabIndex = this.TabIndexTracker;
                            // Attached after the initial selection, so setting the starting value
                            // does not fire the dependency handler.
                            cb.SelectedIndexChanged += new EventHandler(c_SelectedIndexChanged);
                            // vIndex advances only after both the label and the combo box are
                            // placed at the same y, so they share one row.
                            this.vIndex+= this.addHeight;
                            cb.Size = new Size(ConfigurePlugin.FIELD_LENGTH, 16);
                            this.plContainer.Controls.Add(cb);
                        
                        
                        
                        } else if (pInfo.PropertyType == typeof(bool)) {
                            //=> CHECK BOX
                            CheckBox cb = new CheckBox();
                            cb.Name = pInfo.Name;
                            cb.Text = attr.DisplayName==string.Empty?pInfo.Name:attr.DisplayName;
                            // The boxed property value is unboxed directly. This works because the
                            // branch is taken only for bool properties.
                            cb.Checked = (bool)pInfo.GetValue(this.bAction, null);
                            cb.Location = new Point(this.hIndex, this.vIndex);
                            this.vIndex+= this.addHeight;
                            // A check box has no separate label: its own text carries the display
                            // name, and its 350 width spans both columns.
                            cb.Size = new Size(350, 16);
                            // Attached after Checked is set, for the same reason as the combo box
                            // handler.
                            cb.CheckedChanged +=new EventHandler(cb_CheckedChanged);
                            cb.TabIndex = this.TabIndexTracker;
                            this.plContainer.Controls.Add(cb);

                        } else if (pInfo.PropertyType == typeof(string)) {
                            // Add label for the property
                            Label lbl = new Label();
                            lbl.Name = "lbl" + pInfo.Name;
                            lbl.Text = attr.DisplayName==string.Empty?pInfo.Name:attr.DisplayName;
                            lbl.Location = new Point(this.hIndex, this.vIndex);
                            lbl.Size = new Size(ConfigurePlugin.LABEL_SIZE, 16);
                            this.plContainer.Controls.Add(lbl);


                            // type determined by the ConfigType set in PluginConfigure Attribute
                            switch (attr.ConfigType) { 
                                // The switch needs an exact match. A string property whose
                                // ConfigType combines flags, for example Folder with Dependant,
                                // matches no case and becomes a plain text box through default.
                                case ConfigType.Context: 
                                    //=>  CONTEXT
                                    //=>  COMBO BOX
                                    ComboBox cbContext = new ComboBox();
                                    cbContext.Name = pInfo.Name;
                                    // Sorted lists the names alphabetically, regardless of their
                                    // order in the enum.
                                    cbContext.Sorted = true;

                                    // If no ContextValue enum is found, GetContextEnum returns
                                    // null and Enum.GetNames throws ArgumentNullException.
                                    foreach (string enumName in Enum.GetNames(this.GetContextEnum(this.bAction))) {
                                        cbContext.Items.Add(enumName);
                                    }

                                    // Text is set first so that a stored value missing from the
                                    // list still shows as free text. The loop below then selects
                                    // the matching item if one exists. OK saves that free text
                                    // when nothing is selected.
                                    cbContext.Text = (string)pInfo.GetValue(this.bAction, null);
                                    foreach (string itemName in cbContext.Items) { 
                                        if (itemName == (string)pInfo.GetValue(this.bAction, null)) {
                                            cbContext.SelectedItem = itemName; 
                                            break;
                                        }
                                    }

                                    cbContext.Location = new Point(this.hIndex+ConfigurePlugin.FIELD_OFFSET, this.vIndex);
                                    this.vIndex+= this.addHeight; 
                                    cbContext.Size = new Size(ConfigurePlugin.FIELD_LENGTH, 16);
                                    cbContext.TabIndex = this.TabIndexTracker;
                                    this.plContainer.Controls.Add(cbContext);
                                    break;
                                case ConfigType.Folder:
                                    //=>  FOLDER
                                    TextBox tbFolder = this.CreateTextbox(pInfo);
                                    tbFolder.DoubleClick += new EventHandler(this.tFolder_DoubleClick);
                                    tbFolder.TabIndex = this.TabIndexTracker;
                                    break;
                                case ConfigType.File:
                                    //=>  TEXT BOX
                                    TextBox tbFile = this.CreateTextbox(pInfo);
                                    tbFile.DoubleClick += new EventHandler(this.tFile_DoubleClick);
                                    // The filter string travels in Tag to tFile_DoubleClick. It
                                    // must use the OpenFileDialog filter format, such as
                                    // "Text|*.txt", or assigning it there throws
                                    // ArgumentException.
                                    tbFile.Tag = attr.FileFilter;
                                    tbFile.TabIndex = this.TabIndexTracker;
                                    break;
                                case ConfigType.EnumMethod:
                                    //=>  EnumMethod
                                    //=>  COMBO BOX
                                    ComboBox cbEnum = new ComboBox();
                                    cbEnum.Name = pInfo.Name;
                                    cbEnum.Sorted = true;
                                    cbEnum.TabIndex = this.TabIndexTracker;
                                    // The attribute names a public method on the action that
                                    // returns the list of choices. A missing method yields an
                                    // empty list.
                                    StringCollection enumCollection = this.GetMethodEnumValues(this.bAction, attr.EnumMethod);

                                    foreach (string enumValue in enumCollection) {
                                        cbEnum.Items.Add(enumValue);
                                    }

                                    foreach (string itemName in cbEnum.Items) { 
                                        if (itemName == (string)pInfo.GetValue(this.bAction, null)) {
                                            cbEnum.SelectedItem = itemName; 
                                            break;
                                        }
                                    }

                                    cbEnum.Location = new Point(this.hIndex+ConfigurePlugin.FIELD_OFFSET, this.vIndex);
                                    this.vIndex+= this.addHeight; 
                                    cbEnum.Size = new Size(ConfigurePlugin.FIELD_LENGTH, 16);
                                    this.plContainer.Controls.Add(cbEnum);
                                    break;
                                // Length and every unmatched ConfigType fall through to a plain
                                // text box.
                                case ConfigType.Length:
                                default:
                                    //=>  TEXT BOX
                                    TextBox tb = this.CreateTextbox(pInfo);
                                    tb.TabIndex = this.TabIndexTracker;
                                    break;
                            
                            }
                        }
                    }
                }
                // Placed outside the Hidden and CanWrite checks, so hidden and read-only
                // properties are registered as dependants too.
                if ((attr.ConfigType & ConfigType.Dependant) == ConfigType.Dependant) {
                    this.dependantProperties.Add(new DependancyTracker(pInfo.Name, attr.DependantProperty, attr.EnableWhen));
                }
            }

            // iterate the dependant controls to apply enabled state
            foreach (DependancyTracker dt in this.dependantProperties) {
                // The first pass sets each dependant's starting Enabled state. For a bool tracker,
                // the dependant is enabled when the tracked check box's Checked equals EnableWhen.
                if (dt.EnableWhenType == typeof(bool)) {
                    CheckBox trackCb = null;
                    foreach (Control c in plContainer.Controls) {
                        if (c.GetType() == typeof(CheckBox) && c.Name == dt.TrackedProperty) {
                            trackCb = (CheckBox)c;
                            break;
                        }
                    }
                    if (trackCb != null) {
                        foreach (Control c in plContainer.Controls) {
                            if (c.Name == dt.ChangedProperty) {
                                if ((bool)dt.EnableWhen) {
                                    c.Enabled = trackCb.Checked;
                                } else {
                                    c.Enabled = !trackCb.Checked;
                                }
                            }
                        }
                    }
                } else if (dt.EnableWhenType.BaseType == typeof(Enum))  {
                    // ComboBox Control
                    ComboBox trackCb = null;
                    // Only a ComboBox whose Name is the tracked property counts. The dependant is
                    // left unchanged if none exists or its text is empty.
                    foreach (Control c in plContainer.Controls) {
                        if (c.GetType() == typeof(ComboBox) && c.Name == dt.TrackedProperty) {
                            trackCb = (ComboBox)c;
                            break;
                        }
                    }
                    if (trackCb != null && !string.IsNullOrEmpty(trackCb.Text)) {
                        // Both casts to int require the enum's underlying type to be int; any
                        // other underlying type throws InvalidCastException.
                        int curVal = (int)Enum.Parse(dt.EnableWhenType, trackCb.Text);
                        int enableWhen = (int)dt.EnableWhen;
                        foreach (Control c in plContainer.Controls) {
                            if (c.Name == dt.ChangedProperty) {
                                // Enabled when every bit of the current value lies within the
                                // EnableWhen mask. With EnableWhen = 6: current 2 gives 2 & 6 = 2
                                // and enables; current 1 gives 0 ≠ 1 and disables; current 0
                                // always enables.
                                if ((curVal & enableWhen) == curVal) {
                                    c.Enabled = true;
                                } else {
                                	c.Enabled = false;	
                                }
                            }
                        }
                    }
                }
            }

            // going through the controls, because reflection PropertyInfo has no wy to know
            // if it should be enabled or disabled at start as per its tracked class

            foreach (DependancyTracker dt in this.dependantProperties) {
                // One pass in list order: a dependant is disabled if its tracked control is
                // disabled. A disable made by this pass reaches later entries in the list, but not
                // earlier ones.
                foreach (Control c in this.plContainer.Controls) {
                    if (c.Name == dt.TrackedProperty) {
                        foreach (Control c2 in this.plContainer.Controls) {
                            if (c2.Name == dt.ChangedProperty && !c.Enabled) {
                                c2.Enabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attached only to enum combo boxes. It applies the same mask rule as the load pass, but
        /// to direct dependants only. Setting Enabled raises no change event, so dependants of
        /// dependants are not revisited here.
        /// </summary>
        private void c_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // Typed or cleared text that is empty would make Enum.Parse throw, so it is ignored.
            if (!string.IsNullOrEmpty(cb.Text)) { 
         
                foreach (DependancyTracker dt in this.dependantProperties) {
                    if (cb.Name == dt.TrackedProperty) {
                        foreach (Control c in this.plContainer.Controls) {
                            if (c.Name == dt.ChangedProperty && dt.EnableWhenType.BaseType == typeof(Enum)) {
                                int enableWhen = (int)dt.EnableWhen;
                                int curVal = (int)Enum.Parse(dt.EnableWhenType, cb.Text);
                                if ((curVal & enableWhen) == curVal) {
                                    c.Enabled = true;
                                    // Only the first control whose Name matches is updated for
                                    // each tracker.
                                    break;
                                } else {
                                    c.Enabled = false;
                                    break;
                                }
            
                            }
                        }
                    }
                }
            }
        }


        private void AddOkCancel()
        {       
            this.Name = "ConfigurePlugin";
            this.Text = "ConfigurePlugin";
        }

        /// <summary>
        /// The property value is cast to string, and a null value shows as an empty box. vIndex is
        /// advanced here, so callers must not advance it again.
        /// </summary>
        private TextBox CreateTextbox(PropertyInfo pi)
        {
            TextBox tb = new TextBox();
            tb.Name = pi.Name;
            tb.Text = (string)pi.GetValue(this.bAction, null);
            tb.Location = new Point(this.hIndex+ConfigurePlugin.FIELD_OFFSET, this.vIndex);
            tb.Size = new Size(ConfigurePlugin.FIELD_LENGTH, 16);
            this.vIndex+= this.addHeight;
            this.plContainer.Controls.Add(tb);
            return tb;
        }

        #region Control Triggers

        /// <summary>
        /// Save the parameters in the dialog to the file
        /// </summary>
        /// <param name="sender">(Unused)</param>
        /// <param name="e">(Unused)</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // find a matching property and set it
            PropertyInfo[] properties = GetPublicProperties(this.bAction);
            // Any exception stops the loop and keeps the dialog open, but properties already
            // assigned keep their new values.
            try {
                foreach (Control c in this.plContainer.Controls) {
                    // Each control is paired with the property of the same Name. Labels, named
                    // "lbl" plus the property name, and method buttons normally match no property.
                    foreach (PropertyInfo pInfo in properties) {
                        if (pInfo.Name == c.Name) { 
                            object[] attrArray = pInfo.GetCustomAttributes(typeof(PluginConfigure), true);
                            // Starts at null, not PluginConfigure.Empty, so unattributed string
                            // properties go straight to the TextBox path.
                            PluginConfigure attr = null;
                            if (attrArray.Length > 0) {
                                attr = (PluginConfigure)attrArray[0];
                            }

                            if (pInfo.PropertyType.BaseType == typeof(Enum)) {
                                // A combo box with no selection passes null to Enum.Parse, which
                                // throws and is reported by the catch below.
                                pInfo.SetValue(this.bAction, Enum.Parse(pInfo.PropertyType, (string)((ComboBox)c).SelectedItem), null);
                            } else if (pInfo.PropertyType == typeof(bool)) {
                                pInfo.SetValue(this.bAction, ((CheckBox)c).Checked, null);
                            } else if (pInfo.PropertyType == typeof(string)) {
                                // type determined by the ConfigType set in PluginConfigure Attribute
                                if (attr != null) { 
                                    if (attr.ConfigType == ConfigType.Context || attr.ConfigType == ConfigType.EnumMethod) {
                                        // Free text typed into a Context or EnumMethod combo box
                                        // is saved only when it matches no list item. Otherwise
                                        // the selected item is saved, and that can be null.
                                        if (((ComboBox)c).SelectedItem == null && !string.IsNullOrEmpty(((ComboBox)c).Text)){
                                            pInfo.SetValue(this.bAction, ((ComboBox)c).Text, null);
                                            // continue skips the TextBox cast below, which would
                                            // fail for a ComboBox.
                                            continue;
                                        } else {
                                            pInfo.SetValue(this.bAction, ((ComboBox)c).SelectedItem, null);
                                            continue;
                                        }
                                    }
                                } 
                                // Any other string property is assumed to be edited in a TextBox.
                                pInfo.SetValue(this.bAction, ((TextBox)c).Text, null);

                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // SetValue wraps exceptions thrown by a property setter in a
                // TargetInvocationException, so the setter's own message is shown when one exists.
                if (ex.InnerException != null) {
                    MessageBox.Show(ex.InnerException.Message);
                } else {
                    MessageBox.Show(ex.Message);
                }
                return;
            }
            this.Hide();
            // Setting DialogResult on a modally shown form closes it and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Close without saving the parameters.
        /// </summary>
        /// <param name="sender">(Unused)</param>
        /// <param name="e">(Unused)</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
            // No property is written, but changes made earlier by method buttons stay in effect.
            this.DialogResult = DialogResult.Cancel;
        } 

        /// <summary>
        /// When the "text-box" is double-clicked, the file navigator box will display.
        /// </summary>
        /// <param name="sender">tFile</param>
        /// <param name="e">(Unused)</param>
        private void tFile_DoubleClick(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            OpenFileDialog ofd = new OpenFileDialog();

            // Opens on the current file if it exists. Otherwise the dialog starts in the prx
            // folder under lows.AppPath.
            if (File.Exists(tb.Text)) {
                ofd.FileName = tb.Text;
            } else { 
                ofd.InitialDirectory = Path.Combine(lows.AppPath, "prx"); 
            }
            ofd.Filter = tb.Tag.ToString();

            if (ofd.ShowDialog(this) == DialogResult.OK) {
                // The chosen path is checked again before it replaces the box's text.
                if (File.Exists(ofd.FileName)) {
                    tb.Text = ofd.FileName;
                } else {
                    MessageBox.Show("File does not exist");
                }
            }
        }

        /// <summary>
        /// When the "text-box" is double-clicked, the folder browser will display.
        /// </summary>
        /// <param name="sender">tFolder</param>
        /// <param name="e">(Unused)</param>
        private void tFolder_DoubleClick(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            // Opens the browser at the folder already typed in the box.
            fbd.SelectedPath = tb.Text;

            if (fbd.ShowDialog(this) == DialogResult.OK) {
                if (Directory.Exists(fbd.SelectedPath)) {
                    tb.Text = fbd.SelectedPath;
                } else {
                    MessageBox.Show("Folder does not exist");
                }
            }
        }

        /// <summary>
        /// For each tracker that follows this check box, the first control named after the changed
        /// property is updated. Its Enabled follows Checked when EnableWhen is true and the
        /// opposite when false; non-bool trackers are skipped.
        /// </summary>
        private void cb_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;

            foreach (DependancyTracker dt in this.dependantProperties) {
                if (cb.Name == dt.TrackedProperty) {
                    foreach (Control c in this.plContainer.Controls) {
                        if (c.Name == dt.ChangedProperty) {
                            if (dt.EnableWhenType == typeof(bool)) {
                                if ((bool)dt.EnableWhen) {
                                    c.Enabled = cb.Checked;
                                } else {
                                    c.Enabled = !cb.Checked;
                                }
                            }
                            // The search stops at the first control with a matching name, whatever
                            // the tracker's type.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the action method whose name matches the button's Name, with no arguments. A method
        /// that needs parameters throws TargetParameterCountException, and overloads cause
        /// AmbiguousMatchException; both are shown in full by the catch.
        /// </summary>
        private void b_Click(object sender, EventArgs e)
        {
            try {
                Button b = (Button)sender;
                // find a matching method and invoke it
                Type myType = this.bAction.GetType();
                const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public;
                MethodInfo mi = myType.GetMethod(b.Name, bindingFlags);
                if (mi != null) {
                    mi.Invoke(this.bAction, null);
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.ToString());
            }
        }


        #endregion
        /// <summary>
        /// Properties are built before buttons so the buttons stack below them. Both run on Load,
        /// after the constructor has stored bAction.
        /// </summary>
        private void ConfigurePlugin_Load(object sender, EventArgs e)
        {
            this.AddPropertyControls();
            this.AddMethodButtons();
        }

       
    }
}

/*
 * Shows a modal dialog that sets a proposed list of programs beside a previously saved one.
 * AK_Initialization fills the left list, then fills the right list only when a saved set is given.
 * The left list holds the unknown entries, picked by index from the default-program array,
 * followed by the given safe programs, with exact duplicates dropped. The right list holds the
 * saved programs, minus those the system-app check accepts. Yes, No and Cancel end the dialog with
 * their matching result. Safe Mode and Stop first ask for confirmation, then raise their events
 * and set Ignore or Abort, and a link widens the form to reveal them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using TelmeVex.AK_ListView_Initialization;
using TelmeVex.SafePrograms;

namespace AK_FireFrame
{
	internal class FormToSave : System.Windows.Forms.Form
	{
        private System.Windows.Forms.ListView listView_SaveNewChange;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ListView listView_OldFireFrame;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Button button_Yes;
		private System.Windows.Forms.Button button_No;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_SafeMode;
        private System.Windows.Forms.Button button_Stop;
        private System.Windows.Forms.GroupBox groupBox_ToSaveChanges;
        private System.Windows.Forms.GroupBox groupBox_ToIgnore;
        private System.Windows.Forms.Label label_Yes;
        private System.Windows.Forms.Label label_No;
        private System.Windows.Forms.Label label_Cancel;
        private System.Windows.Forms.GroupBox groupBox_AdvancedOptions;
        private System.Windows.Forms.GroupBox groupBox_SafeMode;
        private System.Windows.Forms.GroupBox groupBox_Stop;
        private System.Windows.Forms.LinkLabel linkLabel_AdvancedOptions;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        //----------------------------------------------------------------------------
        // For Events:
        //----------------------------------------------------------------------------
         internal delegate void SafeModeButtonEvent();
        internal delegate void StopButtonEvent();

         /// <summary>
         /// Subscribers must attach before the user can click, because the click handler reads the
         /// event field at that moment and skips the call when it is null.
         /// </summary>
         internal event SafeModeButtonEvent onSafeModeButtonEvent;
        internal event StopButtonEvent onStopButtonEvent;
        //----------------------------------------------------------------------------

        AK_ListView ak_ListView_SaveNewChange;
        AK_ListView ak_ListView_OldFireFrame;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts false to match the advanced group being hidden in InitializeComponent; the link
		/// handler flips it on every click and picks its branch from it.
		/// </summary>
		bool IsShowAdvancedOptioins = false;

		/// <summary>
		/// Both lists stay empty until AK_Initialization is called, so callers need to call it
		/// after construction and before showing the form.
		/// </summary>
		internal FormToSave()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AK_FireFrame.FormToSave));
            this.listView_SaveNewChange = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.listView_OldFireFrame = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.button_Yes = new System.Windows.Forms.Button();
            this.button_No = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_ToSaveChanges = new System.Windows.Forms.GroupBox();
            this.label_Yes = new System.Windows.Forms.Label();
            this.groupBox_ToIgnore = new System.Windows.Forms.GroupBox();
            this.label_Cancel = new System.Windows.Forms.Label();
            this.label_No = new System.Windows.Forms.Label();
            this.linkLabel_AdvancedOptions = new System.Windows.Forms.LinkLabel();
            this.groupBox_AdvancedOptions = new System.Windows.Forms.GroupBox();
            this.groupBox_Stop = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button_Stop = new System.Windows.Forms.Button();
            this.groupBox_SafeMode = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_SafeMode = new System.Windows.Forms.Button();
            this.groupBox_ToSaveChanges.SuspendLayout();
            this.groupBox_ToIgnore.SuspendLayout();
            this.groupBox_AdvancedOptions.SuspendLayout();
            this.groupBox_Stop.SuspendLayout();
            this.groupBox_SafeMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView_SaveNewChange
            // 
            this.listView_SaveNewChange.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.listView_SaveNewChange.BackColor = System.Drawing.Color.LightYellow;
            this.listView_SaveNewChange.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12});
            this.listView_SaveNewChange.ContextMenu = this.contextMenu1;
            this.listView_SaveNewChange.ForeColor = System.Drawing.Color.Blue;
            this.listView_SaveNewChange.FullRowSelect = true;
            this.listView_SaveNewChange.GridLines = true;
            this.listView_SaveNewChange.Location = new System.Drawing.Point(5, 109);
            this.listView_SaveNewChange.MultiSelect = false;
            this.listView_SaveNewChange.Name = "listView_SaveNewChange";
            this.listView_SaveNewChange.Size = new System.Drawing.Size(172, 112);
            this.listView_SaveNewChange.TabIndex = 7;
            this.listView_SaveNewChange.View = System.Windows.Forms.View.List;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "ProcessName";
            this.columnHeader7.Width = 90;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "OriginalFileName";
            this.columnHeader8.Width = 100;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Version";
            this.columnHeader9.Width = 90;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "CompanyName";
            this.columnHeader10.Width = 90;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "LegalCopyright";
            this.columnHeader11.Width = 100;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Path";
            this.columnHeader12.Width = 250;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuItem3,
            this.menuItem4});
            this.menuItem1.Text = "&View";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 0;
            this.menuItem2.Text = "Larg Icon";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "Details";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "List";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // listView_OldFireFrame
            // 
            this.listView_OldFireFrame.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.listView_OldFireFrame.BackColor = System.Drawing.Color.LightYellow;
            this.listView_OldFireFrame.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.listView_OldFireFrame.ContextMenu = this.contextMenu2;
            this.listView_OldFireFrame.ForeColor = System.Drawing.Color.Blue;
            this.listView_OldFireFrame.FullRowSelect = true;
            this.listView_OldFireFrame.GridLines = true;
            this.listView_OldFireFrame.Location = new System.Drawing.Point(5, 108);
            this.listView_OldFireFrame.MultiSelect = false;
            this.listView_OldFireFrame.Name = "listView_OldFireFrame";
            this.listView_OldFireFrame.Size = new System.Drawing.Size(245, 112);
            this.listView_OldFireFrame.TabIndex = 8;
            this.listView_OldFireFrame.View = System.Windows.Forms.View.List;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "ProcessName";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "OriginalFileName";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Version";
            this.columnHeader3.Width = 90;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "CompanyName";
            this.columnHeader4.Width = 90;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "LegalCopyright";
            this.columnHeader5.Width = 100;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Path";
            this.columnHeader6.Width = 250;
            // 
            // contextMenu2
            // 
            this.contextMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem5});
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 0;
            this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem6,
            this.menuItem7,
            this.menuItem8});
            this.menuItem5.Text = "&View";
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 0;
            this.menuItem6.Text = "Larg Icon";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 1;
            this.menuItem7.Text = "Details";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 2;
            this.menuItem8.Text = "List";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            // 
            // button_Yes
            // 
            this.button_Yes.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_Yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.button_Yes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_Yes.Location = new System.Drawing.Point(50, 19);
            this.button_Yes.Name = "button_Yes";
            this.button_Yes.TabIndex = 10;
            this.button_Yes.Text = "&Yes";
            this.button_Yes.Click += new System.EventHandler(this.button_Yes_Click);
            // 
            // button_No
            // 
            this.button_No.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_No.DialogResult = System.Windows.Forms.DialogResult.No;
            this.button_No.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_No.Location = new System.Drawing.Point(29, 19);
            this.button_No.Name = "button_No";
            this.button_No.TabIndex = 11;
            this.button_No.Text = "&No";
            this.button_No.Click += new System.EventHandler(this.button_No_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_Cancel.Location = new System.Drawing.Point(148, 19);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.TabIndex = 12;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // groupBox_ToSaveChanges
            // 
            this.groupBox_ToSaveChanges.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.groupBox_ToSaveChanges.Controls.Add(this.label_Yes);
            this.groupBox_ToSaveChanges.Controls.Add(this.listView_SaveNewChange);
            this.groupBox_ToSaveChanges.Controls.Add(this.button_Yes);
            this.groupBox_ToSaveChanges.ForeColor = System.Drawing.Color.Plum;
            this.groupBox_ToSaveChanges.Location = new System.Drawing.Point(2, 2);
            this.groupBox_ToSaveChanges.Name = "groupBox_ToSaveChanges";
            this.groupBox_ToSaveChanges.Size = new System.Drawing.Size(181, 229);
            this.groupBox_ToSaveChanges.TabIndex = 13;
            this.groupBox_ToSaveChanges.TabStop = false;
            this.groupBox_ToSaveChanges.Text = "To Save Changes";
            // 
            // label_Yes
            // 
            this.label_Yes.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label_Yes.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.label_Yes.Location = new System.Drawing.Point(16, 51);
            this.label_Yes.Name = "label_Yes";
            this.label_Yes.Size = new System.Drawing.Size(152, 48);
            this.label_Yes.TabIndex = 11;
            this.label_Yes.Text = "Click \'Yes\' to accept the application of the following to be run in your system";
            this.label_Yes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox_ToIgnore
            // 
            this.groupBox_ToIgnore.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.groupBox_ToIgnore.Controls.Add(this.label_Cancel);
            this.groupBox_ToIgnore.Controls.Add(this.label_No);
            this.groupBox_ToIgnore.Controls.Add(this.listView_OldFireFrame);
            this.groupBox_ToIgnore.Controls.Add(this.button_No);
            this.groupBox_ToIgnore.Controls.Add(this.button_Cancel);
            this.groupBox_ToIgnore.ForeColor = System.Drawing.Color.Plum;
            this.groupBox_ToIgnore.Location = new System.Drawing.Point(186, 4);
            this.groupBox_ToIgnore.Name = "groupBox_ToIgnore";
            this.groupBox_ToIgnore.Size = new System.Drawing.Size(256, 226);
            this.groupBox_ToIgnore.TabIndex = 14;
            this.groupBox_ToIgnore.TabStop = false;
            this.groupBox_ToIgnore.Text = "To Ignore";
            // 
            // label_Cancel
            // 
            this.label_Cancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label_Cancel.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.label_Cancel.Location = new System.Drawing.Point(127, 46);
            this.label_Cancel.Name = "label_Cancel";
            this.label_Cancel.Size = new System.Drawing.Size(119, 55);
            this.label_Cancel.TabIndex = 14;
            this.label_Cancel.Text = "Click \'Cancel\', to Ignore this task and Leave the following previously-saved.";
            this.label_Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_No
            // 
            this.label_No.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label_No.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.label_No.Location = new System.Drawing.Point(16, 52);
            this.label_No.Name = "label_No";
            this.label_No.Size = new System.Drawing.Size(104, 42);
            this.label_No.TabIndex = 13;
            this.label_No.Text = "Click \'No\', to Leave the following previously-saved.";
            this.label_No.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linkLabel_AdvancedOptions
            // 
            this.linkLabel_AdvancedOptions.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.linkLabel_AdvancedOptions.LinkColor = System.Drawing.Color.Bisque;
            this.linkLabel_AdvancedOptions.Location = new System.Drawing.Point(294, 232);
            this.linkLabel_AdvancedOptions.Name = "linkLabel_AdvancedOptions";
            this.linkLabel_AdvancedOptions.Size = new System.Drawing.Size(152, 23);
            this.linkLabel_AdvancedOptions.TabIndex = 15;
            this.linkLabel_AdvancedOptions.TabStop = true;
            this.linkLabel_AdvancedOptions.Text = "Show Advanced Options >>";
            this.linkLabel_AdvancedOptions.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabel_AdvancedOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_AdvancedOptions_LinkClicked);
            // 
            // groupBox_AdvancedOptions
            // 
            this.groupBox_AdvancedOptions.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.groupBox_AdvancedOptions.Controls.Add(this.groupBox_Stop);
            this.groupBox_AdvancedOptions.Controls.Add(this.groupBox_SafeMode);
            this.groupBox_AdvancedOptions.ForeColor = System.Drawing.Color.SandyBrown;
            this.groupBox_AdvancedOptions.Location = new System.Drawing.Point(448, 3);
            this.groupBox_AdvancedOptions.Name = "groupBox_AdvancedOptions";
            this.groupBox_AdvancedOptions.Size = new System.Drawing.Size(232, 227);
            this.groupBox_AdvancedOptions.TabIndex = 16;
            this.groupBox_AdvancedOptions.TabStop = false;
            this.groupBox_AdvancedOptions.Text = "Advanced Options";
            this.groupBox_AdvancedOptions.Visible = false;
            // 
            // groupBox_Stop
            // 
            this.groupBox_Stop.Controls.Add(this.label2);
            this.groupBox_Stop.Controls.Add(this.button_Stop);
            this.groupBox_Stop.Location = new System.Drawing.Point(8, 120);
            this.groupBox_Stop.Name = "groupBox_Stop";
            this.groupBox_Stop.Size = new System.Drawing.Size(216, 96);
            this.groupBox_Stop.TabIndex = 18;
            this.groupBox_Stop.TabStop = false;
            this.groupBox_Stop.Text = "Stop";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.label2.Location = new System.Drawing.Point(72, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 84);
            this.label2.TabIndex = 16;
            this.label2.Text = "By Clicking on Stop you will ignore your Previously-saved NORNERIO-Protection. And you " +
                "will completely release  your Operating System.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_Stop
            // 
            this.button_Stop.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_Stop.DialogResult = System.Windows.Forms.DialogResult.None;
            this.button_Stop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_Stop.Location = new System.Drawing.Point(8, 33);
            this.button_Stop.Name = "button_Stop";
            this.button_Stop.Size = new System.Drawing.Size(56, 36);
            this.button_Stop.TabIndex = 15;
            this.button_Stop.Text = "Stop";
            this.button_Stop.Click += new System.EventHandler(this.button_Stop_Click);
            // 
            // groupBox_SafeMode
            // 
            this.groupBox_SafeMode.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.groupBox_SafeMode.Controls.Add(this.label1);
            this.groupBox_SafeMode.Controls.Add(this.button_SafeMode);
            this.groupBox_SafeMode.Location = new System.Drawing.Point(8, 16);
            this.groupBox_SafeMode.Name = "groupBox_SafeMode";
            this.groupBox_SafeMode.Size = new System.Drawing.Size(216, 104);
            this.groupBox_SafeMode.TabIndex = 16;
            this.groupBox_SafeMode.TabStop = false;
            this.groupBox_SafeMode.Text = "SafeMode";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.label1.Location = new System.Drawing.Point(72, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 88);
            this.label1.TabIndex = 14;
            this.label1.Text = "By Clicking on SafeMode you will Terminate all unknown application. and you will " +
                "also Ignore your Previously-saved Protection.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_SafeMode
            // 
            this.button_SafeMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_SafeMode.DialogResult = System.Windows.Forms.DialogResult.None;
            this.button_SafeMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_SafeMode.Location = new System.Drawing.Point(8, 34);
            this.button_SafeMode.Name = "button_SafeMode";
            this.button_SafeMode.Size = new System.Drawing.Size(56, 36);
            this.button_SafeMode.TabIndex = 13;
            this.button_SafeMode.Text = "Safe Mode";
            this.button_SafeMode.Click += new System.EventHandler(this.button_SafeMode_Click);
            // 
            // FormToSave
            // 
            this.AcceptButton = this.button_Yes;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Black;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(448, 248);
            this.Controls.Add(this.groupBox_AdvancedOptions);
            this.Controls.Add(this.linkLabel_AdvancedOptions);
            this.Controls.Add(this.groupBox_ToIgnore);
            this.Controls.Add(this.groupBox_ToSaveChanges);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormToSave";
            this.Opacity = 0.85;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Generate NORNERIO-Protection";
            this.groupBox_ToSaveChanges.ResumeLayout(false);
            this.groupBox_ToIgnore.ResumeLayout(false);
            this.groupBox_AdvancedOptions.ResumeLayout(false);
            this.groupBox_Stop.ResumeLayout(false);
            this.groupBox_SafeMode.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		//----------------------------------------------------------------------------
		// AK_Initialization
		//----------------------------------------------------------------------------
        internal void AK_Initialization(AllSafePrograms myAllSafePrograms, OneProgInfo[] allDefaultProgramsInfo,
            ArrayList unknownIndexs, ArrayList allSafePrograms)
		{
			// The wrapper has to exist before the update runs, since each added item asks it for
			// an icon index.
			ak_ListView_SaveNewChange = new AK_ListView (listView_SaveNewChange);                       
            Update_listView_SaveNewChange(allDefaultProgramsInfo, unknownIndexs, allSafePrograms);
			

            // With no saved set the right-hand list stays empty and its wrapper is never created.
            if (myAllSafePrograms == null)
				return;

			ak_ListView_OldFireFrame = new AK_ListView (listView_OldFireFrame);                       
			Update_listView_OldFireFrame (myAllSafePrograms);
		}
		//----------------------------------------------------------------------------
        private void Update_listView_SaveNewChange (OneProgInfo[] allDefaultProgramsInfo, ArrayList unknownIndexs,
            ArrayList allSafePrograms)
        {
            // Builds one flat array, unknown entries first and safe programs after; for example
            // unknownIndexs {3, 7} and two safe programs give allCount 4, with slots 0 and 1
            // holding allDefaultProgramsInfo[3] and [7] and slots 2 and 3 the safe programs.
            int unknownIndexsCount = unknownIndexs.Count;
            int allSafeProgramsCount = allSafePrograms.Count;

            int allCount = unknownIndexsCount + allSafeProgramsCount;

            OneProgInfo [] allProgramsInfo = new OneProgInfo[allCount];
            int k = 0;
            for (int i = 0; i < unknownIndexsCount; i++)
            {
                // Each element is unboxed to int, so a non-int element throws InvalidCastException
                // and an index past the end of allDefaultProgramsInfo throws
                // IndexOutOfRangeException.
                int indexInAllDefaultProgramsInfo = (int) unknownIndexs[i];
                allProgramsInfo[k] = allDefaultProgramsInfo[indexInAllDefaultProgramsInfo];
                k++;
            }
            if (allSafeProgramsCount != 0)
            {
                for (int i = 0; i < allSafeProgramsCount; i++)
                {
                    // Every element of allSafePrograms must be a OneProgInfo or the cast throws.
                    allProgramsInfo[k] = (OneProgInfo) allSafePrograms[i];
                    k++;
                }
            }

            // BeginUpdate and EndUpdate hold off repainting while the list is cleared and
            // refilled, so it redraws once at the end.
            listView_SaveNewChange.BeginUpdate();
			listView_SaveNewChange.Items.Clear();

            // A slot is shown only when no earlier slot matches it, so the first copy wins; if
            // slots 1 and 3 hold equal data, slot 3 is skipped, while slot 0 is always shown.
            for (int i = 0; i < allCount; i++)
				if (Is_FoundInOneProgInfoItems (i, allProgramsInfo) == false)
				{
                    string fileName = allProgramsInfo[i].FileName;
                    // ProcessName becomes the item text and the next five values become sub-items,
                    // in the order of the six column headers; the icon is looked up by the full
                    // file name.
                    ListViewItem item = new ListViewItem(allProgramsInfo[i].ProcessName, ak_ListView_SaveNewChange.AK_IconIndex(fileName));
                    item.SubItems.Add(allProgramsInfo[i].OriginalFilename);
                    item.SubItems.Add(allProgramsInfo[i].FileVersion);
                    item.SubItems.Add(allProgramsInfo[i].CompanyName);
                    item.SubItems.Add(allProgramsInfo[i].LegalCopyright);
                    item.SubItems.Add(allProgramsInfo[i].FileName);

					listView_SaveNewChange.Items.Add (item);
				}
			listView_SaveNewChange.EndUpdate();
		}
        /// <summary>
        /// Compares the entry at indexToCompare with every entry before it, using == on 27
        /// properties, and returns true on the first one that matches them all; for index 0 the
        /// loop does not run and the result is false.
        /// </summary>
        private bool Is_FoundInOneProgInfoItems(int indexToCompare, OneProgInfo[] programInfoInList)
        {
            for (int i = 0; i < indexToCompare; i++)
				if (programInfoInList[i].CompanyName == programInfoInList[indexToCompare].CompanyName && 
					programInfoInList[i].FileBuildPart == programInfoInList[indexToCompare].FileBuildPart && 
					programInfoInList[i].FileDescription == programInfoInList[indexToCompare].FileDescription && 
					programInfoInList[i].FileMajorPart == programInfoInList[indexToCompare].FileMajorPart && 
					programInfoInList[i].FileMinorPart == programInfoInList[indexToCompare].FileMinorPart && 
					programInfoInList[i].FileName == programInfoInList[indexToCompare].FileName && 
					programInfoInList[i].FilePrivatePart == programInfoInList[indexToCompare].FilePrivatePart && 
					programInfoInList[i].FileVersion == programInfoInList[indexToCompare].FileVersion && 
					programInfoInList[i].InternalName == programInfoInList[indexToCompare].InternalName && 
					programInfoInList[i].IsDebug == programInfoInList[indexToCompare].IsDebug && 
					programInfoInList[i].IsPatched == programInfoInList[indexToCompare].IsPatched && 
					programInfoInList[i].IsPreRelease == programInfoInList[indexToCompare].IsPreRelease && 
					programInfoInList[i].IsPrivateBuild == programInfoInList[indexToCompare].IsPrivateBuild && 
					programInfoInList[i].IsSpecialBuild == programInfoInList[indexToCompare].IsSpecialBuild && 
					programInfoInList[i].Language == programInfoInList[indexToCompare].Language && 
					programInfoInList[i].LegalCopyright == programInfoInList[indexToCompare].LegalCopyright && 
					programInfoInList[i].LegalTrademarks == programInfoInList[indexToCompare].LegalTrademarks && 
					programInfoInList[i].OriginalFilename == programInfoInList[indexToCompare].OriginalFilename && 
					programInfoInList[i].PrivateBuild == programInfoInList[indexToCompare].PrivateBuild && 
					programInfoInList[i].ProcessName == programInfoInList[indexToCompare].ProcessName && 
					programInfoInList[i].ProductBuildPart == programInfoInList[indexToCompare].ProductBuildPart && 
					programInfoInList[i].ProductMajorPart == programInfoInList[indexToCompare].ProductMajorPart && 
					programInfoInList[i].ProductMinorPart == programInfoInList[indexToCompare].ProductMinorPart && 
					programInfoInList[i].ProductName == programInfoInList[indexToCompare].ProductName && 
					programInfoInList[i].ProductPrivatePart == programInfoInList[indexToCompare].ProductPrivatePart && 
					programInfoInList[i].ProductVersion == programInfoInList[indexToCompare].ProductVersion && 
					programInfoInList[i].SpecialBuild == programInfoInList[indexToCompare].SpecialBuild)
					return true;
			
			return false;
		}
		//----------------------------------------------------------------------------
        private void Update_listView_OldFireFrame(AllSafePrograms myAllSafePrograms)
        {
            // Entries for which IsSystemProg returns true are skipped, so the right list can have
            // fewer rows than AllProgInfo has entries, and no duplicate check is done here.
            AK_IsSystemApp isSystemApp = new AK_IsSystemApp();
            int allCount = myAllSafePrograms.AllProgInfo.Length;

            listView_OldFireFrame.BeginUpdate();
			listView_OldFireFrame.Items.Clear();

            for (int i = 0; i < allCount; i++)
			{
                string processName = myAllSafePrograms.AllProgInfo[i].ProcessName;
                string fileName = myAllSafePrograms.AllProgInfo[i].FileName;

                if (isSystemApp.IsSystemProg(processName, fileName))
					continue;


                ListViewItem item = new ListViewItem(myAllSafePrograms.AllProgInfo[i].ProcessName, ak_ListView_OldFireFrame.AK_IconIndex(fileName));
                item.SubItems.Add(myAllSafePrograms.AllProgInfo[i].OriginalFilename);
                item.SubItems.Add(myAllSafePrograms.AllProgInfo[i].FileVersion);
                item.SubItems.Add(myAllSafePrograms.AllProgInfo[i].CompanyName);
                item.SubItems.Add(myAllSafePrograms.AllProgInfo[i].LegalCopyright);
                item.SubItems.Add(myAllSafePrograms.AllProgInfo[i].FileName);

				listView_OldFireFrame.Items.Add (item);
			}

			listView_OldFireFrame.EndUpdate();
		}
		//----------------------------------------------------------------------------
		// Events
		//----------------------------------------------------------------------------
		private void linkLabel_AdvancedOptions_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            // The wide width exceeds the narrow one by 240 pixels, so dWidth is 120; widening by
            // 240 while moving left by 120 grows the form equally on both sides.
            int normalFormWidth = 454;
            int expectedFormWidth = 694;
			int dWidth = (expectedFormWidth - normalFormWidth) / 2;

			System.Drawing.Point currentLocation = this.Location;

			// Collapsing moves right by dWidth and restores the narrow width, the inverse of the
			// expanding branch, so each pair of clicks returns the form to the same position and
			// size.
			if (IsShowAdvancedOptioins)
			{
				this.Location = new System.Drawing.Point (currentLocation.X + dWidth, currentLocation.Y);
				this.Size = new Size (normalFormWidth, this.Size.Height);

				groupBox_AdvancedOptions.Visible = false;
				linkLabel_AdvancedOptions.Text = "Show Advanced Options >>";
				IsShowAdvancedOptioins = ! IsShowAdvancedOptioins;
			}
			else
			{
                this.Location = new System.Drawing.Point(currentLocation.X - dWidth, currentLocation.Y);
                this.Size = new Size (expectedFormWidth, this.Size.Height);

				groupBox_AdvancedOptions.Visible = true;
				linkLabel_AdvancedOptions.Text = "<< Hide Advanced Options";
				IsShowAdvancedOptioins = ! IsShowAdvancedOptioins;
			}
		}
		//----------------------------------------------------------------------------
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// menuItem2 to menuItem4 switch the left list's view and menuItem6 to menuItem8 the
			// right list's; of these modes only Details shows the six columns.
			listView_SaveNewChange.View = View.LargeIcon;
		}
		//----------------------------------------------------------------------------
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			listView_SaveNewChange.View = View.Details;
		}
		//----------------------------------------------------------------------------
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			listView_SaveNewChange.View = View.List;
		}
		//----------------------------------------------------------------------------
		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			listView_OldFireFrame.View = View.LargeIcon;
		}
		//----------------------------------------------------------------------------
		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			listView_OldFireFrame.View = View.Details;
		}
		//----------------------------------------------------------------------------
		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			listView_OldFireFrame.View = View.List;
		}
		//----------------------------------------------------------------------------
		private void button_Yes_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult of Yes is set on the form before this handler runs, so the
			// caller of ShowDialog still reads Yes after Close.
			Close();
		}
		//----------------------------------------------------------------------------
		private void button_No_Click(object sender, System.EventArgs e)
		{
			// Same pattern as Yes: the result stays No.
			Close();
		}
		//----------------------------------------------------------------------------
		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			// Also reached through Escape, since this button is the form's CancelButton; the
			// result stays Cancel.
			Close();
		}
		//----------------------------------------------------------------------------
        private void button_SafeMode_Click(object sender, System.EventArgs e)
        {
            // string.Format has no placeholders here, so the message is the joined text as
            // written.
            string message =
                string.Format("Attention....\n" + "\n" +
                " If you input your system in Safe Mode you will lose " +
                "your previously-saved 'NORNERIO-Protection'." + "\n" + "\n" +
                "Are you sure you want to Input your Operating System in Safe Mode?");

            // The event fires only when the user confirms with OK and a handler is attached. A
            // cancel keeps the form open: only a confirmation closes it with the Ignore result.
            if (MessageBox.Show(message, "Attention...", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
        	if (onSafeModeButtonEvent != null)
                onSafeModeButtonEvent();
            // The Safe Mode button's own DialogResult is None, so clicking it does not close the
            // modal form by itself; giving the form a result other than None here is what closes
            // it.
            DialogResult = DialogResult.Ignore;
            }
        }
        //----------------------------------------------------------------------------
        private void button_Stop_Click(object sender, System.EventArgs e)
        {
            string message =
                string.Format("Warning....\n" + "\n" +
                " If you stop the 'Protection' your PC might be at risk." + "\n" + "\n" +
                "Are you sure you want to stop your 'Protection'?");

            // Stopping needs the same two conditions: confirmation with OK and an attached
            // handler; only a confirmation closes the form, with the Abort result.
            if (MessageBox.Show(message, "Warning...", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
			if (onStopButtonEvent != null)
                onStopButtonEvent();   
            // Abort lets the caller tell this outcome apart from Ignore and from the Yes, No and
            // Cancel results.
            DialogResult = DialogResult.Abort;
            }
        }
        //----------------------------------------------------------------------------
	}
}

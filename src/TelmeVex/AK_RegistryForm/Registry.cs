using System;
using System.Windows.Forms;
using TelmeVex.PellaFen;

namespace TelmeVex.AK_RegistryForm
{
	/// <summary>
	/// The demo form that AK_Defending.AK_ShowDemoForm runs: it asks for the genuine floppy and
	/// registers through the AK_Defending that showed it.
	/// </summary>
	public class Registry : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_Demo;
		private System.Windows.Forms.Button button_Register;
		private AK_Defending myAkDefending;

		public Registry(AK_Defending myAkDefending)
		{
			this.myAkDefending = myAkDefending;
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.label_Demo = new System.Windows.Forms.Label();
            this.button_Register = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Demo
            // 
            this.label_Demo.Location = new System.Drawing.Point(16, 16);
            this.label_Demo.Name = "label_Demo";
            this.label_Demo.Size = new System.Drawing.Size(288, 48);
            this.label_Demo.TabIndex = 0;
            this.label_Demo.Text = "This copy is not registered. Insert the genuine floppy disk into drive A:\\ and click \'Register\'.";
            this.label_Demo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_Register
            // 
            this.button_Register.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_Register.Location = new System.Drawing.Point(122, 72);
            this.button_Register.Name = "button_Register";
            this.button_Register.TabIndex = 1;
            this.button_Register.Text = "&Register";
            this.button_Register.Click += new System.EventHandler(this.button_Register_Click);
            // 
            // Registry
            // 
            this.AcceptButton = this.button_Register;
            this.ClientSize = new System.Drawing.Size(320, 112);
            this.Controls.Add(this.button_Register);
            this.Controls.Add(this.label_Demo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Registry";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Registration";
            this.ResumeLayout(false);
		}
		#endregion

		private void button_Register_Click(object sender, System.EventArgs e)
		{
			// The form stays open when registration fails, so the user can insert the disk and try
			// again.
			if(myAkDefending.AK_Registration())
				this.Close();
		}
	}
}

namespace miriRex3D
{
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Resources;
	using System.Reflection;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Modal instructions dialog. The control box is hidden, so the OK button, Enter and Esc all
	/// close it with DialogResult.Cancel.
	/// </summary>
	public class HelpText : Form
	{
		private Button button1;

		private RichTextBox richTextBox1;

		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components;

		public HelpText() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// The base name must match the embedded resource name exactly, or GetString throws
			// MissingManifestResourceException.
			ResourceManager mgr = new ResourceManager("miriRex3D.HelpText", Assembly.GetExecutingAssembly());
			// The box starts empty, so inserting at the selection fills it with the formatted
			// text.
			this.richTextBox1.SelectedRtf = mgr.GetString("Help");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The finally block still runs base.Dispose if disposing the components throws.
				// The return skips the second call, so the base is disposed once.
				try
				{
					this.DisposeComponents();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(280, 412);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 0;
			this.button1.Text = "OK";
			// 
			// richTextBox1
			// 
			this.richTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.richTextBox1.Location = new System.Drawing.Point(8, 8);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(632, 380);
			this.richTextBox1.TabIndex = 1;
			this.richTextBox1.Text = "";
			// 
			// HelpText
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button1;
			this.ClientSize = new System.Drawing.Size(648, 448);
			this.ControlBox = false;
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.button1);
			this.Name = "HelpText";
			this.Text = "Instructions";
			this.ResumeLayout(false);
		}
		#endregion
	}
}

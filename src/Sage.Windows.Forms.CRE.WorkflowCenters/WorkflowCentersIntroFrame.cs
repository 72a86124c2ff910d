using Sage.UI.AppShell;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// The intro of the workflow centers: shows the intro image.
	/// </summary>
	public class WorkflowCentersIntroFrame : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox _introPicture;

		public WorkflowCentersIntroFrame(IAppShell appShell)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.Text = new WorkflowCentersResources().TextService.GetText("//IntroPage//Title");
			// PresentationElements decodes a new image on each read; the picture box keeps this one.
			_introPicture.Image = PresentationElements.WorkflowCentersIntroImage;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (_introPicture.Image != null)
				{
					_introPicture.Image.Dispose();
				}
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
			this._introPicture = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// _introPicture
			// 
			this._introPicture.Dock = System.Windows.Forms.DockStyle.Fill;
			this._introPicture.Name = "_introPicture";
			this._introPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// WorkflowCentersIntroFrame
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(800, 560);
			this.Controls.Add(this._introPicture);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "WorkflowCentersIntroFrame";
			this.Text = "WorkflowCentersIntroFrame";
			this.ResumeLayout(false);
		}
		#endregion
	}
}

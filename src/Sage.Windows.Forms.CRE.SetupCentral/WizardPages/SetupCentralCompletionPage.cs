using System.Windows.Forms;

namespace Sage.Windows.Forms.CRE.SetupCentral.WizardPages
{
	/// <summary>
	/// Summary description for SetupCentralCompletionPage.
	/// </summary>
	public class SetupCentralCompletionPage : UserControl, IElement
	{
		#region Private Member Variables
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This page holds only state that the host reads and writes through IElement. None of it
		/// changes its behavior.
		/// </summary>
		private string _sDescription;

		private object _oWorkingSetReference;

		private bool _bIsDirty;

		private bool _bWasActivatedOnce;

		#endregion	

		#region Constructors and Dispose method
		/// <summary>
		/// The working set is stored as given, and the page never uses it itself.
		/// </summary>
		public SetupCentralCompletionPage(object oWorkingSet)
		{
			WorkingSetReferenceAsObject = oWorkingSet;

			// This call is required by the Windows.Forms Designer.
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

		#endregion	

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion	

		#region IElement implementation
		
		//IElement members

		public string Description
		{
			set
			{
				_sDescription = value;
			}
			get
			{
				return _sDescription;
			}
		}

		/// <summary>
		/// Always true, so the host treats this page as visible content.
		/// </summary>
		public bool IsDisplayElement
		{
			get
			{
				return true;
			}
		}

		public bool WasActivatedOnce
		{
			set
			{
				_bWasActivatedOnce = value;
			}
			get
			{
				return _bWasActivatedOnce;
			}
		}

		/// <summary>
		/// Never blocks navigation away in either direction.
		/// </summary>
		public bool Deactivate(ElementDeactivationDirection eDirection)
		{
			return true;
		}

		/// <summary>
		/// Only shows the control. The returned true lets activation proceed.
		/// </summary>
		public bool Activate()
		{
			this.Visible = true;
			return true;
		}

		public object WorkingSetReferenceAsObject
		{
			set
			{
				_oWorkingSetReference = value;
			}
			get
			{
				return _oWorkingSetReference;
			}
		}

		/// <summary>
		/// The host's one-time and final hooks do nothing here and always succeed.
		/// </summary>
		public bool OneTimeInitialization()
		{
			return true;
		}

		public bool OneTimePreActivate()
		{
			return true;
		}

		public bool FinalDeactivate()
		{
			return true;
		}

		/// <summary>
		/// Nothing on this page sets IsDirty, so it changes only when the host sets it.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return _bIsDirty;
			}

			set
			{
				_bIsDirty = value;
			}
		}

		#endregion	
	}
}

/*
 * A 1x1 transparent control that marks one end of a connector line. Points form a chain through
 * NextPoint, and DrawLine draws from this point's Location to the next one's using a pen that is
 * built on first use. The pen is 3 pixels wide, dashed or solid, with an optional arrow cap. A
 * point can place itself beside an AnchorControl, on the side chosen by AnchorLocation, centred on
 * that side after a shadow offset is taken off the control's size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for LinePoint.
	/// </summary>
	public class LinePoint : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Endpoint of the segment that starts here; null means this point draws nothing.
		/// </summary>
		private LinePoint _nextPoint;
		private bool _bDashed;
		private bool _bArrowCap;
		/// <summary>
		/// Created on the first DrawLine call that has a NextPoint, then reused for every later
		/// draw; released in Dispose.
		/// </summary>
		private System.Drawing.Pen _pen;
		private System.Windows.Forms.Control _anchorControl;
		private AnchorSide _anchorLocation = AnchorSide.RIGHT;
		/// <summary>
		/// Subtracted from the anchor control's height before centring a LEFT or RIGHT point
		/// vertically.
		/// </summary>
		private int _nHorizontalShadowHeight = WORKFLOW_HORIZONTAL_SHADOW_HEIGHT;
		/// <summary>
		/// Subtracted from the anchor control's width before centring a TOP or BOTTOM point
		/// horizontally.
		/// </summary>
		private int _nVerticalShadowWidth = WORKFLOW_VERTICAL_SHADOW_WIDTH;

		private const string LINE_CATEGORY = "Line";

		private const int PEN_WIDTH = 3;
		private const int ARROW_CAP_HEIGHT = 3;
		private const int ARROW_CAP_WIDTH = 3;
		private const int WORKFLOW_HORIZONTAL_SHADOW_HEIGHT = 5;
		private const int WORKFLOW_VERTICAL_SHADOW_WIDTH = 2;

		public enum AnchorSide
		{
			TOP,
			BOTTOM,
			RIGHT,
			LEFT
		}


		public LinePoint()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// WinForms only accepts Color.Transparent as BackColor once
			// SupportsTransparentBackColor is enabled, so this style must be set before the next
			// line. The next line also replaces the colour set in InitializeComponent.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;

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

				if (_pen != null)
				{
					_pen.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		[Category(LINE_CATEGORY), 
		Description("The Name for the point control that represents the endpoint of the line that originates with this point")]
		public LinePoint NextPoint
		{
			get {return _nextPoint;}
			set {_nextPoint = value;}
		}

		[Category(LINE_CATEGORY),
		Description("If true, line will be drawn dashed (default false)")]
		public bool Dashed
		{
			get{return _bDashed;}
			set{_bDashed = value;}
		}

		[Category(LINE_CATEGORY),
		Description("If true, line will end with an ArrowCap (default false)")]
		public bool ArrowCap
		{
			get{return _bArrowCap;}
			set{_bArrowCap= value;}
		}

		[RefreshProperties(RefreshProperties.All),
		Category(LINE_CATEGORY),
		Description("The control that the line for this LinePoint originates from, specify AnchorLocation as well when using this.")]
		public System.Windows.Forms.Control AnchorControl
		{
			get{return _anchorControl;}
			set {_anchorControl = value;}
		}

		[RefreshProperties(RefreshProperties.All),
		Category(LINE_CATEGORY),
		Description("The location on the control that the line for this LinePoint originates from, specify AnchorLocation as well when using this.")]
		public AnchorSide AnchorLocation
		{
			get{return _anchorLocation;}
			set
			{
				// Only this setter recalculates the position. Changing AnchorControl, the shadow
				// sizes or the anchor's own position does not move the point until AnchorLocation
				// is set again.
				_anchorLocation = value;
				//if we have the anchor control then we can set the location of the point
				if (_anchorControl != null)
				{
					_CaculateLocation();
				}
			}
		}

		[RefreshProperties(RefreshProperties.All),
		Category(LINE_CATEGORY),
		Description("The offset used for calculating the vertical location of the anchored point. Defaults to 5 (reason: WorkflowCenters buttons).")]
		public int HorizontalShadowHeight
		{
			get{return _nHorizontalShadowHeight;}
			set
			{
				_nHorizontalShadowHeight = value;
			}
		}

		[RefreshProperties(RefreshProperties.All),
		Category(LINE_CATEGORY),
		Description("The offset used for calculating the horizontal location of the anchored point. Defaults to 2 (reason: WorflowCenters buttons).")]
		public int VerticalShadowWidth
		{
			get{return _nVerticalShadowWidth;}
			set
			{
				_nVerticalShadowWidth = value;
			}
		}

		public void DrawLine(Graphics graphics)
		{
			//先のポイントがある場合は、描く。
			if (_nextPoint != null)
			{
				_CreatePen();
				// Both Locations are relative to each control's parent, so the line lines up only
				// when graphics draws on that same parent.
				graphics.DrawLine(_pen, this.Location, this.NextPoint.Location);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			//
			// LinePoint
			// 
			
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(148)), ((System.Byte)(151)));
			this.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(148)), ((System.Byte)(151)));
			this.Name = "LinePoint";
			this.Size = new System.Drawing.Size(1, 1);
			this.Load += new System.EventHandler(this.LinePoint_Load);
		}

		#endregion

		private void LinePoint_Load(object sender, System.EventArgs e)
		{
		}

		private void _CreatePen()
		{
			if (_pen == null)
			{
				_pen = new Pen(Color.FromArgb(158, 148, 141));
				_pen.Width = PEN_WIDTH;

				// Dashed and ArrowCap are read only here, when the pen is first built, so changing
				// them after the first draw does not change the line.
				_pen.DashStyle = (Dashed == true)? System.Drawing.Drawing2D.DashStyle.Dash:System.Drawing.Drawing2D.DashStyle.Solid;

				if (ArrowCap)
				{
					// The cap is 3 wide by 3 high and filled, and is drawn at the NextPoint end of
					// the line.
					System.Drawing.Drawing2D.AdjustableArrowCap cap = new System.Drawing.Drawing2D.AdjustableArrowCap(ARROW_CAP_WIDTH, ARROW_CAP_HEIGHT, true);
					_pen.CustomEndCap = cap;
				}
			}
		}

		/// <summary>
		/// Worked example with the anchor at (100,50), size 80x30 and default shadows: RIGHT gives
		/// (100+80+1, 50+(30-5)/2) = (181,62) by integer division, and TOP gives (100+(80-2)/2,
		/// 50-1) = (139,49). Each case places the point 1 pixel outside the chosen edge.
		/// </summary>
		private void _CaculateLocation()
		{
			switch (AnchorLocation)
			{
				case AnchorSide.TOP:
					this.Location = new Point(AnchorControl.Location.X + (AnchorControl.Size.Width - VerticalShadowWidth)/2, 
						AnchorControl.Location.Y - 1);
					break;

				case AnchorSide.BOTTOM:
					this.Location = new Point(AnchorControl.Location.X + (AnchorControl.Size.Width - VerticalShadowWidth)/2, 
						AnchorControl.Location.Y + AnchorControl.Size.Height + 1);
					break;

				case AnchorSide.RIGHT:
					this.Location = new Point(AnchorControl.Location.X + AnchorControl.Size.Width + 1, 
						AnchorControl.Location.Y + (AnchorControl.Size.Height - HorizontalShadowHeight)/2);
					break;

				case AnchorSide.LEFT:
					this.Location = new Point(AnchorControl.Location.X - 1, 
						AnchorControl.Location.Y + (AnchorControl.Size.Height - HorizontalShadowHeight)/2);
					break;

				// Any value outside the four sides leaves Location as it is.
				default:
					return;
			}
		}
	}
}

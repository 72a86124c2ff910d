// Stand-in for the maker's button-size extender (Sage.Windows.Forms.Controls): a designer extender that
// widens a button to fit its text, never below the button's minimum width.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	[ProvideProperty("AdjustSize", typeof(Control))]
	[ProvideProperty("MinimumWidth", typeof(Control))]
	public class AdjustButtonSizeExtender : Component, IExtenderProvider
	{
		private const int TextMargin = 16;
		private readonly Hashtable _adjust = new Hashtable();
		private readonly Hashtable _minimumWidths = new Hashtable();

		public AdjustButtonSizeExtender(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
		}

		public bool CanExtend(object extendee)
		{
			return extendee is ButtonBase;
		}

		public bool GetAdjustSize(Control control)
		{
			return _adjust.Contains(control) && (bool)_adjust[control];
		}

		public void SetAdjustSize(Control control, bool adjust)
		{
			if (!_adjust.Contains(control))
			{
				control.TextChanged += delegate { Fit(control); };
				control.FontChanged += delegate { Fit(control); };
			}
			_adjust[control] = adjust;
			Fit(control);
		}

		public int GetMinimumWidth(Control control)
		{
			return _minimumWidths.Contains(control) ? (int)_minimumWidths[control] : 0;
		}

		public void SetMinimumWidth(Control control, int minimumWidth)
		{
			_minimumWidths[control] = minimumWidth;
			Fit(control);
		}

		private void Fit(Control control)
		{
			if (GetAdjustSize(control))
			{
				control.Width = Math.Max(GetMinimumWidth(control), TextRenderer.MeasureText(control.Text, control.Font).Width + TextMargin);
			}
		}
	}
}

// Stand-in for the maker's panel extender (Sage.Windows.Forms.Controls): a designer extender that makes a
// docked panel as wide as its parent, but no wider than the panel's maximum width.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	[ProvideProperty("MaxWidth", typeof(Control))]
	public class PanelExtender : Component, IExtenderProvider
	{
		private readonly Hashtable _maxWidths = new Hashtable();

		public PanelExtender(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
		}

		public bool CanExtend(object extendee)
		{
			return extendee is Control;
		}

		/// <summary>The control's maximum width; -1 is no limit.</summary>
		public int GetMaxWidth(Control control)
		{
			return _maxWidths.Contains(control) ? (int)_maxWidths[control] : -1;
		}

		public void SetMaxWidth(Control control, int maxWidth)
		{
			if (!_maxWidths.Contains(control))
			{
				control.ParentChanged += delegate { Attach(control); };
			}
			_maxWidths[control] = maxWidth;
			Attach(control);
		}

		private void Attach(Control control)
		{
			if (control.Parent != null)
			{
				control.Parent.Resize -= Parent_Resize;
				control.Parent.Resize += Parent_Resize;
				Fit(control);
			}
		}

		private void Parent_Resize(object sender, EventArgs e)
		{
			foreach (Control control in ((Control)sender).Controls)
			{
				if (_maxWidths.Contains(control))
				{
					Fit(control);
				}
			}
		}

		private void Fit(Control control)
		{
			int width = control.Parent.ClientSize.Width;
			int max = GetMaxWidth(control);
			control.Width = max < 0 ? width : Math.Min(width, max);
		}
	}
}

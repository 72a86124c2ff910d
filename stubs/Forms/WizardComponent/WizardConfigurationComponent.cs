// Stand-in for the maker's wizard engine: creates the elements named in ElementPropertyCollection, shows
// one page at a time with a navigator and Back / Next / Finish / Cancel, and drives the IElement life cycle.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Sage.AOF;

namespace Sage.Windows.Forms.Controls.WizardComponent
{
	/// <summary>The wizard: a control a Form or UserControl docks to show its elements.</summary>
	public class WizardConfigurationComponent : UserControl
	{
		private readonly List<IElement> _elements = new List<IElement>();
		private readonly List<WizardElementProperties> _properties = new List<WizardElementProperties>();
		private readonly Label _header = new Label();
		private readonly Label _pageTitle = new Label();
		private readonly Panel _content = new Panel();
		private readonly FlowLayoutPanel _navigator = new FlowLayoutPanel();
		private readonly FlowLayoutPanel _buttonBar = new FlowLayoutPanel();
		private readonly Button _back = new Button();
		private readonly Button _next = new Button();
		private readonly Button _finish = new Button();
		private readonly Button _cancel = new Button();
		private Func<string, string> _replacer = s => s;
		private WorkingSet _workingSet = new WorkingSet();
		private string _applicationTitle;
		private int _current = -1;

		/// <summary>Raised after Finish, once the current page let go.</summary>
		public event EventHandler Finish;
		/// <summary>Raised after Cancel.</summary>
		public event EventHandler Cancel;
		/// <summary>Raised after each arrival at a page (see CurrentElement).</summary>
		public event EventHandler PageChanged;

		public WizardConfigurationComponent()
		{
			_header.Dock = DockStyle.Top;
			_header.Height = 32;
			_header.Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
			_header.Visible = false;
			_pageTitle.Dock = DockStyle.Top;
			_pageTitle.Height = 26;
			_pageTitle.Font = new Font(Font.FontFamily, 10f, FontStyle.Bold);
			_content.Dock = DockStyle.Fill;
			_navigator.Dock = DockStyle.Right;
			_navigator.Width = 180;
			_navigator.FlowDirection = FlowDirection.TopDown;
			_navigator.BackColor = SystemColors.ControlLight;
			_buttonBar.Dock = DockStyle.Bottom;
			_buttonBar.Height = 36;
			_buttonBar.FlowDirection = FlowDirection.RightToLeft;
			_back.Text = "< Back";
			_next.Text = "Next >";
			_finish.Text = "Finish";
			_cancel.Text = "Cancel";
			_back.Click += delegate { MoveBack(); };
			_next.Click += delegate { MoveNext(); };
			_finish.Click += delegate { FinishWizard(); };
			_cancel.Click += delegate { CancelWizard(); };
			_buttonBar.Controls.AddRange(new Control[] { _cancel, _finish, _next, _back });
			Controls.AddRange(new Control[] { _content, _pageTitle, _navigator, _buttonBar, _header });
		}

		/// <summary>Shown above the pages.</summary>
		public string ApplicationTitle
		{
			get { return _applicationTitle; }
			set
			{
				_applicationTitle = value;
				_header.Text = Replace(value);
				_header.Visible = !string.IsNullOrEmpty(value);
			}
		}

		/// <summary>The elements, in order; read by InitializeElements.</summary>
		public List<WizardElementProperties> ElementPropertyCollection
		{
			get { return _properties; }
		}

		/// <summary>Handed to each element's constructor; set it before InitializeElements.</summary>
		public WorkingSet WorkingSet
		{
			get { return _workingSet; }
			set { _workingSet = value; }
		}

		public IList<IElement> Elements
		{
			get { return _elements.AsReadOnly(); }
		}

		public IElement CurrentElement
		{
			get { return _current < 0 ? null : _elements[_current]; }
		}

		/// <summary>The Back / Next / Finish / Cancel bar, for a host to add its own buttons.</summary>
		public FlowLayoutPanel ButtonBar
		{
			get { return _buttonBar; }
		}

		/// <summary>
		/// Page texts pass through the replacer: an object with a public ReplaceDescriptions(string) method
		/// (Sage.Business.CRE.FormattingService).
		/// </summary>
		public void SetCustomTokenReplacer(object replacer)
		{
			MethodInfo m = replacer.GetType().GetMethod("ReplaceDescriptions", new Type[] { typeof(string) });
			_replacer = s => (string)m.Invoke(replacer, new object[] { s });
			ApplicationTitle = _applicationTitle;
		}

		/// <summary>
		/// Creates every element (ctor(object workingSet)), calls OneTimeInitialization on each, and shows the first
		/// page now if this control is already shown, else when it loads (or on Start).
		/// </summary>
		public void InitializeElements()
		{
			foreach (WizardElementProperties p in _properties)
			{
				string name = p.AssemblyName;
				if (name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
				{
					name = name.Substring(0, name.Length - 4);
				}
				Type type = Assembly.Load(name).GetType(p.ElementFullClassName, true);
				IElement element = (IElement)Activator.CreateInstance(type, new object[] { _workingSet });
				Control page = element as Control;
				if (element.IsDisplayElement && page != null)
				{
					page.Visible = false;
					page.Dock = DockStyle.Fill;
					_content.Controls.Add(page);
				}
				_elements.Add(element);
			}
			foreach (IElement element in _elements)
			{
				element.OneTimeInitialization();
			}
			bool single = _elements.Count == 1;
			_navigator.Visible = !single;
			_buttonBar.Visible = !single;
			_pageTitle.Visible = !single;
			if (Created)
			{
				Start();
			}
		}

		/// <summary>Arrives at the first page (running the work-only elements before it), if not done yet.</summary>
		public void Start()
		{
			if (_current < 0 && _elements.Count > 0)
			{
				Go(-1, 1, ElementDeactivationDirection.Next);
			}
		}

		public bool MoveNext()
		{
			return Go(_current, 1, ElementDeactivationDirection.Next);
		}

		public bool MoveBack()
		{
			return Go(_current, -1, ElementDeactivationDirection.Back);
		}

		/// <summary>Leaves the current page (false keeps it), runs the work-only elements after it, raises Finish.</summary>
		public bool FinishWizard()
		{
			if (_current >= 0 && !_elements[_current].Deactivate(ElementDeactivationDirection.Finish))
			{
				return false;
			}
			for (int i = _current + 1; i < _elements.Count && !_elements[i].IsDisplayElement; i++)
			{
				RunWorkElement(_elements[i], ElementDeactivationDirection.Finish);
			}
			End(Finish);
			return true;
		}

		/// <summary>Lets the current page go (it may unlock or save) and raises Cancel.</summary>
		public void CancelWizard()
		{
			DeactivateCurrent(ElementDeactivationDirection.Cancel);
			End(Cancel);
		}

		/// <summary>Asks the current page to let go; for a host closing its window.</summary>
		public bool DeactivateCurrent(ElementDeactivationDirection direction)
		{
			return _current < 0 || _elements[_current].Deactivate(direction);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Start();
		}

		/// <summary>
		/// Leaves element 'from', then walks in 'step': work-only elements are run going forward and skipped going
		/// back, the first page reached is shown. If nothing can be reached the page left is shown again.
		/// </summary>
		private bool Go(int from, int step, ElementDeactivationDirection direction)
		{
			int target = from + step;
			while (target >= 0 && target < _elements.Count && !_elements[target].IsDisplayElement)
			{
				target += step;
			}
			if (target < 0 || target >= _elements.Count)
			{
				return false;
			}
			if (from >= 0 && !_elements[from].Deactivate(direction))
			{
				return false;
			}
			for (int i = from + step; i != target; i += step)
			{
				if (step > 0 && !RunWorkElement(_elements[i], direction))
				{
					return from >= 0 && Show(from);
				}
			}
			return Show(target) || (from >= 0 && Show(from));
		}

		private bool RunWorkElement(IElement element, ElementDeactivationDirection direction)
		{
			return Arrive(element) && element.Deactivate(direction);
		}

		private static bool Arrive(IElement element)
		{
			if (!element.WasActivatedOnce && !element.OneTimePreActivate())
			{
				return false;
			}
			if (!element.Activate())
			{
				return false;
			}
			element.WasActivatedOnce = true;
			return true;
		}

		private bool Show(int index)
		{
			foreach (Control c in _content.Controls)
			{
				c.Visible = false;
			}
			IElement element = _elements[index];
			Control page = element as Control;
			if (page != null)
			{
				page.Visible = true;
				page.BringToFront();
			}
			if (!Arrive(element))
			{
				if (page != null)
				{
					page.Visible = false;
				}
				return false;
			}
			_current = index;
			RefreshNavigation();
			if (PageChanged != null)
			{
				PageChanged(this, EventArgs.Empty);
			}
			return true;
		}

		private void RefreshNavigation()
		{
			_navigator.Controls.Clear();
			bool pageBefore = false, pageAfter = false;
			for (int i = 0; i < _elements.Count; i++)
			{
				if (!_elements[i].IsDisplayElement)
				{
					continue;
				}
				pageBefore |= i < _current;
				pageAfter |= i > _current;
				Label title = new Label();
				title.AutoSize = true;
				title.Margin = new Padding(6, 4, 6, 4);
				title.Text = Replace(_elements[i].Description);
				if (i == _current)
				{
					title.Font = new Font(title.Font, FontStyle.Bold);
					title.BackColor = SystemColors.Highlight;
					title.ForeColor = SystemColors.HighlightText;
					_pageTitle.Text = title.Text;
				}
				_navigator.Controls.Add(title);
			}
			_back.Enabled = pageBefore;
			_next.Enabled = pageAfter;
			_finish.Enabled = !pageAfter;
		}

		private void End(EventHandler handler)
		{
			foreach (IElement element in _elements)
			{
				if (element.WasActivatedOnce)
				{
					element.FinalDeactivate();
				}
			}
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private string Replace(string text)
		{
			return string.IsNullOrEmpty(text) ? text : _replacer(text);
		}
	}
}

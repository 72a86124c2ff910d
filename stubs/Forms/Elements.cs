// Stand-in for the maker's wizard element model (IElement and its UI / non-UI base classes) that the
// wizard engine (Sage.Windows.Forms.Controls.WizardComponent) creates and drives.
using System.Windows.Forms;
using Sage.AOF;

namespace Sage.Windows.Forms
{
	/// <summary>Why the engine leaves an element.</summary>
	public enum ElementDeactivationDirection
	{
		Next,
		Back,
		Finish,
		Cancel
	}

	/// <summary>One step of a wizard, created by the engine with the working set.</summary>
	public interface IElement
	{
		/// <summary>Title of the element in the navigator.</summary>
		string Description { get; set; }
		/// <summary>True for a page, false for a step that only does work.</summary>
		bool IsDisplayElement { get; }
		bool WasActivatedOnce { get; set; }
		/// <summary>Leaving the element; false keeps it.</summary>
		bool Deactivate(ElementDeactivationDirection eDirection);
		/// <summary>Arriving at the element; false refuses the arrival.</summary>
		bool Activate();
		object WorkingSetReferenceAsObject { get; set; }
		/// <summary>Once, after every element was created.</summary>
		bool OneTimeInitialization();
		/// <summary>Once, on the first arrival, before Activate.</summary>
		bool OneTimePreActivate();
		/// <summary>Once, when the wizard ends.</summary>
		bool FinalDeactivate();
		bool IsDirty { get; set; }
	}

	/// <summary>A wizard page: a UserControl whose hooks the engine calls.</summary>
	public class UIElementsBase : UserControl, IElement
	{
		public UIElementsBase()
		{
		}

		public UIElementsBase(object workingSet)
		{
			WorkingSetReferenceAsObject = workingSet;
		}

		public string Description { get; set; }

		public bool IsDisplayElement
		{
			get { return true; }
		}

		public bool WasActivatedOnce { get; set; }

		public object WorkingSetReferenceAsObject { get; set; }

		public bool IsDirty { get; set; }

		public WorkingSet WorkingSetReference()
		{
			return WorkingSetReferenceAsObject as WorkingSet;
		}

		public bool Activate()
		{
			Visible = true;
			return OnElementActivate();
		}

		public bool Deactivate(ElementDeactivationDirection eDirection)
		{
			return OnElementDeactivate(eDirection);
		}

		public bool OneTimeInitialization()
		{
			return OnOneTimeInitialization();
		}

		public bool OneTimePreActivate()
		{
			return OnOneTimePreActivate();
		}

		public bool FinalDeactivate()
		{
			return true;
		}

		public virtual bool OnElementActivate()
		{
			return true;
		}

		public virtual bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			return true;
		}

		public virtual bool OnOneTimeInitialization()
		{
			return true;
		}

		public virtual bool OnOneTimePreActivate()
		{
			return true;
		}
	}

	/// <summary>A wizard step with no page: the engine runs it when reached and moves on.</summary>
	public class NonUIElementsBase : IElement
	{
		public NonUIElementsBase(object workingSet)
		{
			WorkingSetReferenceAsObject = workingSet;
		}

		public string Description { get; set; }

		public bool IsDisplayElement
		{
			get { return false; }
		}

		public bool WasActivatedOnce { get; set; }

		public object WorkingSetReferenceAsObject { get; set; }

		public bool IsDirty { get; set; }

		public WorkingSet WorkingSetReference()
		{
			return WorkingSetReferenceAsObject as WorkingSet;
		}

		public bool Activate()
		{
			return OnElementActivate();
		}

		public bool Deactivate(ElementDeactivationDirection eDirection)
		{
			return OnElementDeactivate(eDirection);
		}

		public bool OneTimeInitialization()
		{
			return OnOneTimeInitialization();
		}

		public bool OneTimePreActivate()
		{
			return OnOneTimePreActivate();
		}

		public bool FinalDeactivate()
		{
			return true;
		}

		public virtual bool OnElementActivate()
		{
			return true;
		}

		public virtual bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			return true;
		}

		public virtual bool OnOneTimeInitialization()
		{
			return true;
		}

		public virtual bool OnOneTimePreActivate()
		{
			return true;
		}
	}
}

// Stand-in for the maker's wizard engine: the description of one wizard element (which assembly, which class).
namespace Sage.Windows.Forms.Controls.WizardComponent
{
	/// <summary>One element of a wizard, created by reflection with ctor(object workingSet).</summary>
	public class WizardElementProperties
	{
		/// <summary>Assembly name or file name (e.g. "X.dll") in the program folder.</summary>
		public string AssemblyName { get; set; }

		public string ElementFullClassName { get; set; }
	}
}

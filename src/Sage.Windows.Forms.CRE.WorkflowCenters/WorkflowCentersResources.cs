using System.IO;
using Sage.Business.CRE;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// The texts of the workflow centers, read from WorkflowCenters.xml in the text folder of the shared
	/// configuration.
	/// </summary>
	public class WorkflowCentersResources
	{
		private const string TEXT_FILE = "WorkflowCenters.xml";
		private TextService _textService;

		public WorkflowCentersResources()
		{
		}

		/// <summary>
		/// The text file is loaded on the first read.
		/// </summary>
		public TextService TextService
		{
			get
			{
				if (_textService == null)
				{
					_textService = new TextService(Path.Combine(GlobalUtilities.TextServicesPath, TEXT_FILE));
				}
				return _textService;
			}
		}
	}
}

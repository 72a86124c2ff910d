// Stand-in for the data layer's problem-detection notifications (Sage.Data.CRE.ProblemDetectionNotification):
// 006 imports the namespace but uses none of its members, so only the namespace is given here.
namespace Sage.Data.CRE.ProblemDetectionNotification
{
	/// <summary>A problem the data layer reports to its listeners.</summary>
	public class ProblemNotification
	{
	}
}

// Stand-in for the maker's validation agent (Sage.Windows.Forms.AOF.ValidationControlAgent): listens on a
// working set's board for "IsValid" messages (ExtendedXml "true"/"false") from the pages of a wizard and
// enables or disables the target form's accept button accordingly.
using System;
using Sage.AOF;
using Sage.Messaging;

namespace Sage.Windows.Forms.AOF
{
	public class ValidationControlAgent : Agent, IMessageTarget, IDisposable
	{
		public const string IsValidMessageId = "IsValid";

		public System.Windows.Forms.Form TargetForm { get; set; }

		public string InstanceName { get; set; }

		protected override void OnActivate()
		{
			workingSet.MessageBoard(WorkingSetScope.Local).TargetCache.AddRunningTarget(IsValidMessageId, this);
		}

		public void ReceiveMessage(string xmlTypeDescriptor, object argument)
		{
			IMessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
			if (TargetForm != null && TargetForm.AcceptButton is System.Windows.Forms.Control)
			{
				((System.Windows.Forms.Control)TargetForm.AcceptButton).Enabled = !"false".Equals(reader.ExtendedXml, StringComparison.OrdinalIgnoreCase);
			}
		}

		public void Dispose()
		{
			if (workingSet != null)
			{
				workingSet.MessageBoard(WorkingSetScope.Local).TargetCache.RemoveRunningTarget(IsValidMessageId, this);
				workingSet = null;
			}
		}
	}
}

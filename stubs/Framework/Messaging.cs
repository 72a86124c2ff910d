// Stand-in for the maker's messaging library (Sage.Messaging): message type descriptors written as a
// small XML document, and the message board that delivers them to the targets running under a message id.
using System;
using System.Collections;
using System.Threading;
using System.Xml;
using Sage.Messaging.Adapters.MessageBoardAdapter;

namespace Sage.Messaging
{
	/// <summary>Receives the messages it is registered for on a message board.</summary>
	public interface IMessageTarget
	{
		void ReceiveMessage(string xmlTypeDescriptor, object argument);
	}

	/// <summary>Writes a message descriptor: a message id and its extended XML.</summary>
	public interface IMessageTypeDescriptor
	{
		string ExtendedXml { get; set; }

		string Xml { get; }
	}

	/// <summary>Reads back a descriptor written by <see cref="IMessageTypeDescriptor.Xml"/>.</summary>
	public interface IMessageTypeDescriptorReader
	{
		string MessageId { get; }

		string ExtendedXml { get; }
	}

	public class MessageTypeDescriptor : IMessageTypeDescriptor
	{
		private readonly string _messageId;

		public MessageTypeDescriptor(string messageId)
		{
			_messageId = messageId;
		}

		public string ExtendedXml { get; set; }

		public string Xml
		{
			get { return MessageTypeDescriptorXmlAdapter.Write(_messageId, ExtendedXml); }
		}
	}

	public class MessageTypeDescriptorReader : IMessageTypeDescriptorReader
	{
		public MessageTypeDescriptorReader(string xml)
		{
			string messageId, extendedXml;
			MessageTypeDescriptorXmlAdapter.Read(xml, out messageId, out extendedXml);
			MessageId = messageId;
			ExtendedXml = extendedXml;
		}

		public string MessageId { get; private set; }

		public string ExtendedXml { get; private set; }
	}

	/// <summary>Told when a posted message has been delivered (with the error a target threw, if any).</summary>
	public interface IPostMessageReturn
	{
		void MessageReturned(Exception error);
	}

	/// <summary>Takes the outcome of a posted message; a poster that need not wait for it hands in this one.</summary>
	public class PostMessageReturnImpl : IPostMessageReturn
	{
		public virtual void MessageReturned(Exception error)
		{
		}
	}

	/// <summary>The targets currently running on a board, by message id.</summary>
	public class TargetCache
	{
		private readonly Hashtable _targets = new Hashtable();

		public void AddRunningTarget(string messageId, IMessageTarget target)
		{
			lock (_targets)
			{
				ArrayList list = (ArrayList)_targets[messageId];
				if (list == null)
				{
					_targets[messageId] = list = new ArrayList();
				}
				if (!list.Contains(target))
				{
					list.Add(target);
				}
			}
		}

		public void RemoveRunningTarget(string messageId, IMessageTarget target)
		{
			lock (_targets)
			{
				ArrayList list = (ArrayList)_targets[messageId];
				if (list != null)
				{
					list.Remove(target);
				}
			}
		}

		/// <summary>A copy of the targets under the id, so a target may unregister while it receives.</summary>
		public IMessageTarget[] GetRunningTargets(string messageId)
		{
			lock (_targets)
			{
				ArrayList list = (ArrayList)_targets[messageId ?? ""];
				return list == null ? new IMessageTarget[0] : (IMessageTarget[])list.ToArray(typeof(IMessageTarget));
			}
		}
	}

	/// <summary>Delivers messages to the targets registered under their message id.</summary>
	public class MessageBoard
	{
		private readonly TargetCache _targetCache = new TargetCache();
		private readonly SynchronizationContext _context;

		/// <summary>Posted messages go to the synchronization context of the thread that makes the board.</summary>
		public MessageBoard()
		{
			_context = SynchronizationContext.Current;
		}

		public TargetCache TargetCache
		{
			get { return _targetCache; }
		}

		/// <summary>Delivers at once, on the caller's thread, to every running target of the message id.</summary>
		public void SendMessage(string xmlTypeDescriptor, object argument)
		{
			IMessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
			foreach (IMessageTarget target in _targetCache.GetRunningTargets(reader.MessageId))
			{
				target.ReceiveMessage(xmlTypeDescriptor, argument);
			}
		}

		/// <summary>Delivers later (on the board's UI thread when it has one) and reports to the return sink.</summary>
		public void PostMessage(string xmlTypeDescriptor, object argument, IPostMessageReturn messageReturn)
		{
			SendOrPostCallback deliver = delegate
			{
				Exception error = null;
				try
				{
					SendMessage(xmlTypeDescriptor, argument);
				}
				catch (Exception e)
				{
					error = e;
				}
				if (messageReturn != null)
				{
					messageReturn.MessageReturned(error);
				}
			};
			SynchronizationContext context = _context ?? SynchronizationContext.Current;
			if (context != null)
			{
				context.Post(deliver, null);
			}
			else
			{
				ThreadPool.QueueUserWorkItem(delegate { deliver(null); });
			}
		}
	}
}

namespace Sage.Messaging.Adapters.MessageBoardAdapter
{
	/// <summary>
	/// The descriptor's XML form: &lt;MessageTypeDescriptor MessageId="id"&gt;&lt;ExtendedXml&gt;text&lt;/ExtendedXml&gt;
	/// &lt;/MessageTypeDescriptor&gt;. The extended XML is kept as text, so a bare id travels as well as XML.
	/// </summary>
	public static class MessageTypeDescriptorXmlAdapter
	{
		public static string Write(string messageId, string extendedXml)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("MessageTypeDescriptor");
			root.SetAttribute("MessageId", messageId ?? "");
			doc.AppendChild(root);
			if (extendedXml != null)
			{
				root.AppendChild(doc.CreateElement("ExtendedXml")).InnerText = extendedXml;
			}
			return doc.OuterXml;
		}

		public static void Read(string xml, out string messageId, out string extendedXml)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			messageId = doc.DocumentElement.GetAttribute("MessageId");
			XmlNode extended = doc.DocumentElement.SelectSingleNode("ExtendedXml");
			extendedXml = extended == null ? null : extended.InnerText;
		}
	}
}

namespace Sage.Messaging.Payloads
{
	/// <summary>
	/// The payload of a task message: &lt;TaskInfo Provider=".." TaskID=".."/&gt;, or a task XML whose
	/// TaskInfo element carries the task's ID.
	/// </summary>
	public class TaskInfoPayload
	{
		public TaskInfoPayload(string extendedXml)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(extendedXml);
			XmlElement info = doc.DocumentElement.Name == "TaskInfo" ? doc.DocumentElement : (XmlElement)doc.SelectSingleNode("//TaskInfo");
			if (info != null)
			{
				Provider = info.GetAttribute("Provider");
				TaskID = info.HasAttribute("TaskID") ? info.GetAttribute("TaskID") : info.GetAttribute("ID");
			}
		}

		public string Provider { get; private set; }

		public string TaskID { get; private set; }
	}
}

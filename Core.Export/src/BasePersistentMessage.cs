/*
 * Base for messages that are kept in storage: Persistent is always true, and PersistencyId is a
 * plain field that stays unset until assigned; subclasses supply everything else.
 */
using System.Xml;
using Core.Types;

namespace Core.Export {

	public abstract class BasePersistentMessage : IOutgoingMessage {
		private IDClass persistencyId;

		public bool Persistent {
			get { return true; }
		}

		public IDClass PersistencyId {
			get { return this.persistencyId; }
			set { this.persistencyId = value; }
		}

		public abstract bool PackageClosing { get; }


		public abstract string MessageType { get; }

		public abstract MessagePriority Priority { get; }


		public abstract void ToXml(XmlWriter writer);


		public abstract string Serialize();

		public abstract void Deserialize(string data);
	}
}

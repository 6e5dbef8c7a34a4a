/*
 * Base for messages that are never stored. Persistent is always false, and the persistence id and
 * the Serialize and Deserialize members always throw, so callers must check Persistent before
 * using them. Subclasses supply only the type, priority, closing flag and XML body.
 */
using System.Xml;

namespace Core.Export {

	public abstract class BaseNonPersistentMessage : IOutgoingMessage {
		public bool Persistent {
			get { return false; }
		}

		public Core.Types.IDClass PersistencyId {
			get { throw new System.Exception("Not implemented (this is a nonpersistent message)"); }
			set { throw new System.Exception("Not implemented (this is a nonpersistent message)"); }
		}

		public abstract bool PackageClosing { get; }


		public abstract string MessageType { get; }

		public abstract MessagePriority Priority { get; }


		public abstract void ToXml(XmlWriter writer);


		public string Serialize() {
			throw new System.Exception("Not implemented (this is a nonpersistent message)");
		}

		public void Deserialize(string data) {
			throw new System.Exception("Not implemented (this is a nonpersistent message)");
		}
	}
}

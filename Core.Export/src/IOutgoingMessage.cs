/*
 * Contract for an outgoing message: type name, priority, XML body, and a string round-trip with a
 * persistence id for storage.
 */
using System.Xml;
using Core.Types;

namespace Core.Export {

	public interface IOutgoingMessage {
		bool Persistent { get; }

		bool PackageClosing { get; }


		[NotNull]
		string MessageType { get; }


		MessagePriority Priority{get;}


		void ToXml([NotNull] XmlWriter writer);


		IDClass PersistencyId { get; set; }


		[NotNull]
		string Serialize();

		void Deserialize([NotNull] string data);
	}
}

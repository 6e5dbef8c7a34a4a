/*
 * Contract met by generated classes that write one type's properties as XML.
 */
using System;
using System.Xml;

namespace Core.Export {
	public interface ISerializer {
		Type AssociatedType { get; }

		void Serialize(object o, XmlTextWriter writer, Serializer caller);
	}
}

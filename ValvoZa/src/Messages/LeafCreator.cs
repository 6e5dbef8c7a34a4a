/*
 * Wraps a code and a value in a Field, and that Field in a MessageLeaf, in one call. The shorter
 * overloads default the formatting to ValueOnly and, when encryption is omitted, set encryption to
 * Disabled.
 */
using System;
using ValvoZa.Data;

namespace ValvoZa.Messages
{
	public class LeafCreator
	{
		public static MessageLeaf Create(JalleniaFieldCode field, Object data, JalleniaFieldEncryption encryption, JalleniaFieldFormatting formatting)
		{
			Field ff = new Field(field, data, encryption, formatting);
			MessageLeaf result = new MessageLeaf(ff);
			return result;
		}
		
		public static MessageLeaf Create(JalleniaFieldCode field, Object data, JalleniaFieldEncryption encryption)
		{
			Field ff = new Field(field, data, encryption, JalleniaFieldFormatting.ValueOnly);
			MessageLeaf result = new MessageLeaf(ff);
			return result;
		}
		
		public static MessageLeaf Create(JalleniaFieldCode field, Object data)
		{
			Field ff = new Field(field, data, JalleniaFieldEncryption.Disabled, JalleniaFieldFormatting.ValueOnly);
			MessageLeaf result = new MessageLeaf(ff);
			return result;
		}
	}
}

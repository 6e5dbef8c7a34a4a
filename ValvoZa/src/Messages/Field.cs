/*
 * Holds one message field: its code, its value as a boxed object, and how it is encrypted and
 * formatted on the wire. All four parts can be changed after construction, and FieldSerializer
 * inspects Value's runtime type to choose the header's text flag.
 */
using System;
using ValvoZa.Data;

namespace ValvoZa.Messages
{
	[Serializable]
	public class Field
	{
		private JalleniaFieldEncryption encryption;
		private JalleniaFieldCode code;
		private object value;
		private JalleniaFieldFormatting formatting;
		
		public Field(JalleniaFieldCode code, object value, JalleniaFieldEncryption encryption, JalleniaFieldFormatting formatting)
		{
			this.code = code;
			this.value = value;
			this.encryption = encryption;
			this.formatting = formatting;
		}
		
		public JalleniaFieldEncryption Encryption
		{
			get { return encryption; }
			set { encryption = value; }
		}

		public JalleniaFieldCode Code
		{
			get { return code; }
			set { code = value; }
		}
		
		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public JalleniaFieldFormatting Formatting
		{
			get { return formatting; }
			set { formatting = value; }
		}
	}
}

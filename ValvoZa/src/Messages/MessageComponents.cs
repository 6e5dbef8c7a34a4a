/*
 * Supplies the two node types of the message tree: branches, which hold an ordered list of
 * children, and leaves, which hold a single Field. Callers tell them apart through IsLeaf. A
 * branch reports a null Field and a leaf reports a null child list, so code that walks the tree
 * must check IsLeaf before using either one.
 */
using System;
using System.Collections;
using ValvoZa.Data;

namespace ValvoZa.Messages
{
    [Serializable]
    public class MessageBranch: MessageComponent
    {
        private readonly ArrayList childNodes = new ArrayList();
        
        public override Boolean IsLeaf
        {
            get { return false; }
        }

        public override IList ChildNodes
        {
            get { return childNodes; }
        }

        public override Field Field
        {
            get { return null; }
        }
        
        public override string ToString()
		{
			// Shows only the child count, for example "[3]".
			return string.Format("[{0}]", childNodes.Count);
		}
    }
    
    [Serializable]
    public class MessageLeaf: MessageComponent
    {
        private readonly Field field;
        
        public MessageLeaf(Field field)
        {
            this.field = field;
        }
        
        public override Boolean IsLeaf
        {
            get { return true; }
        }

        public override IList ChildNodes
        {
            get { return null; }
        }

        public override Field Field
        {
            get { return field; }
        }
        
        public override string ToString()
        {
        	if (field == null) return "(no field)";

        	object fieldValue = field.Value;

        	// TripleDES fields are replaced by a placeholder before any other formatting is
        	// applied, so their values never appear in the text.
        	if (field.Encryption == JalleniaFieldEncryption.TripleDES)
        	{
        		fieldValue = "(value encrypted)";
        	}
        	else if (fieldValue == null)
        	{
        		fieldValue = "(null)";
        	}
        	else if (fieldValue is byte[])
        	{
        		string bytesRepresentation = "(byte[])";

        		byte[] bytes = (byte[])fieldValue;

        		foreach (byte currentByte in bytes)
        		{
        			// Bytes of 32 or more print as the character with that code, and lower bytes
        			// print as {#n}, so the bytes 0x41 0x0A give "(byte[])A{#10}".
        			if (currentByte >= 32)
        			{
        				bytesRepresentation += ((char) currentByte).ToString();
        			}
        			else
        			{
        				bytesRepresentation += "{#" + currentByte + "}";
        			}
        		}

        		fieldValue = bytesRepresentation;
        	}
        	else
        	{
        		// For any other value, if the code's dictionary entry names an enum type, the
        		// number is shown as that enum's member name.
        		Type enumType = FieldDictionary.Instance[field.Code].EnumType;
        		if (enumType != null)
        		{
        			fieldValue = Enum.ToObject(enumType, fieldValue).ToString();
        		}
        	}

        	int code = (int)field.Code;

        	// The result reads "number:Name = value".
        	return string.Format("{0}:{1} = {2}", code, field.Code, fieldValue);
        }
    }
}

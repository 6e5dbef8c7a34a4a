/*
 * Builds a lookup from field code to the fields found in a message tree, then answers typed reads
 * against it. The constructor walks the tree once, recursing into every branch and appending each
 * leaf's Field under its code, so each list keeps depth-first tree order. Every getter goes
 * through GetFieldList. The one-argument getters throw when the code has no field, and the
 * two-argument getters return the supplied default instead.
 */
using System;
using System.Collections;
using ValvoZa.Data;

namespace ValvoZa.Messages
{
	public class ComponentIndex
	{
        private readonly Hashtable indices = new Hashtable();

		public ComponentIndex(MessageComponent root)
		{
			CreateIndex(root);
		}
        
        /// <summary>
        /// Returns the live list for the code. On a miss it creates an empty list and stores it, so
        /// a later lookup of the same code gets that same list, and anything added to it changes
        /// the index.
        /// </summary>
        public IList GetFieldList(JalleniaFieldCode field)
        {
            Object f = indices[field];
            if (f == null)
            {
                f = new ArrayList();
                indices[field] = f;
            }

            return (IList) f;
        }
        
        /// <summary>
        /// Only the first occurrence is returned; a code that repeats, for example inside several
        /// groups, must be read through GetFieldList.
        /// </summary>
        public Field GetField(JalleniaFieldCode field)
        {
            IList fieldList = GetFieldList(field);

            if (fieldList.Count <= 0)
            {
                throw new ArgumentException("No field " + field);
			}

            return (Field) fieldList[0];
        }
		
		public Object GetObject(JalleniaFieldCode field)
		{
			Field result = GetField(field);
			return result.Value;
		}
		
		public string GetString(JalleniaFieldCode field)
		{
			return (string) GetObject(field);
		}
		
		/// <summary>
		/// These are unboxing casts, so the stored value must have exactly the requested type: a
		/// field holding a boxed ushort read through GetInt32 throws InvalidCastException.
		/// </summary>
		public long GetInt64(JalleniaFieldCode field)
		{
			return (long) GetObject(field);
		}
		
		public int GetInt32(JalleniaFieldCode field)
		{
			return (int) GetObject(field);
		}
		
		public ushort GetUInt16(JalleniaFieldCode field)
		{
			return (ushort) GetObject(field);
		}
		
		public byte GetByte(JalleniaFieldCode field)
		{
			return (byte) GetObject(field);
		}
		
		public sbyte GetSByte(JalleniaFieldCode field)
		{
			return (sbyte) GetObject(field);
		}
		
		public byte[] GetByteArray(JalleniaFieldCode field)
		{
			return (byte[]) GetObject(field);
		}

		/// <summary>
		/// nullValue is returned only when the code is absent; a present field whose Value is null
		/// still yields null.
		/// </summary>
		public Object GetObject(JalleniaFieldCode field, Object nullValue)
		{
		    IList fieldList = GetFieldList(field);
		    if (fieldList.Count > 0)
		    {
		        return ((Field) fieldList[0]).Value;
		    }
		    return nullValue;
		}

		public string GetString(JalleniaFieldCode field, string nullValue)
		{
			return (string) GetObject(field, nullValue);
		}
		
		public long GetInt64(JalleniaFieldCode field, long nullValue)
		{
			return (long) GetObject(field, nullValue);
		}
		
		public int GetInt32(JalleniaFieldCode field, int nullValue)
		{
			return (int) GetObject(field, nullValue);
		}
		
		public ushort GetUInt16(JalleniaFieldCode field, ushort nullValue)
		{
			return (ushort) GetObject(field, nullValue);
		}
		
		public byte GetByte(JalleniaFieldCode field, byte nullValue)
		{
			return (byte) GetObject(field, nullValue);
		}
		
		public sbyte GetSByte(JalleniaFieldCode field, sbyte nullValue)
		{
			return (sbyte) GetObject(field, nullValue);
		}
		
		public byte[] GetByteArray(JalleniaFieldCode field, byte[] nullValue)
		{
			return (byte[]) GetObject(field, nullValue);
		}
		
		/// <summary>
		/// Only the children of root are visited, so root must be a branch; null children are
		/// skipped.
		/// </summary>
		private void CreateIndex(MessageComponent root)
		{
			foreach (MessageComponent component in root.ChildNodes)
			{
				if (component == null) continue;
			    if (component.IsLeaf)
				{
				    GetFieldList(component.Field.Code).Add(component.Field);
				}
				else
				{
				    CreateIndex(component);
				}
			}
        }
	}
}

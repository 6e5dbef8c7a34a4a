/*
 * A versioned step of the database conversion, holding lists of schema scripts and data scripts.
 */
using System.Collections.Generic;

namespace CashRegister.DB.Setup.Convert
{
    internal class DBConvertItem : System.IComparable<DBConvertItem>
    {
        /// <summary>
        /// Ver alone defines identity and order. Equals, GetHashCode and CompareTo ignore the
        /// lists, so two items with version 3 are equal and sorting puts lower versions first.
        /// </summary>
        public int Ver { get; set; }

        public List<string> Scripts { get; private set; }

        public List<string> Datas { get; private set; }

        public DBConvertItem()
        {
            Scripts = new List<string>();
            Datas = new List<string>();
        }

        public DBConvertItem(int ver) : this()
        {
            Ver = ver;
        }

        public override bool Equals(object obj)
        {
            var c = obj as DBConvertItem;
            if (c == null) return false;
            return c.Ver.Equals(Ver);
        }

        public override int GetHashCode()
        {
            return Ver.GetHashCode();
        }

        public override string ToString()
        {
            return Ver.ToString();
        }

        public int CompareTo(DBConvertItem other)
        {
            if (other == null) return -1;

            return Ver.CompareTo(other.Ver);
        }
    }
}

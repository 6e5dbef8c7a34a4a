/*
 * Overloads that add a named parameter to an SQLite command, so Guids and nullable values are
 * written in a consistent form.
 */
using System;
using System.Data.SQLite;

namespace CashRegister.DB
{
    internal static class SQLiteCommandExtensions
    {
        /// <summary>
        /// The non-generic overload wins for a Guid argument and stores it as uppercase hyphenated
        /// text, for example "0F8FAD5B-D9CB-469F-A165-70867728950E", which GetGuid parses back.
        /// </summary>
        public static SQLiteParameter AddParamValue(this SQLiteCommand cmd, string nm, Guid val)
        {
            return cmd.Parameters.AddWithValue(nm, val.ToString("D").ToUpper());
        }

        public static SQLiteParameter AddParamValue<T>(this SQLiteCommand cmd, string nm, T val)
        {
            return cmd.Parameters.AddWithValue(nm, val);
        }


        /// <summary>
        /// A null value becomes DBNull.Value, so the column receives NULL. A present value goes on
        /// to the Guid overload for a Guid, otherwise to the generic overload.
        /// </summary>
        public static SQLiteParameter AddParamValue<T>(this SQLiteCommand cmd, string nm, T? val) where T : struct
        {
            if (val.HasValue) return val.Value is Guid ? AddParamValue(cmd, nm, (Guid)(object)val.Value) : AddParamValue(cmd, nm, val.Value);

            return AddParamValue(cmd, nm, DBNull.Value);
        }
    }
}

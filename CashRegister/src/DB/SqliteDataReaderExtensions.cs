/*
 * Extension methods that read a column of the current SQLite row by its name rather than its
 * position. Each one looks up the ordinal with GetOrdinal and then calls the reader's own typed
 * getter. The Null variants return null for a database NULL, while the plain variants let the
 * reader's getter handle it.
 */
using System;
using System.Data.SQLite;

namespace CashRegister.DB
{
    internal static class SqliteDataReaderExtensions
    {
        public static int GetInt32(this SQLiteDataReader rdr, string nm)
        {
            var c = rdr.GetOrdinal(nm);

            return rdr.GetInt32(c);
        }

        public static long GetInt64(this SQLiteDataReader rdr, string nm)
        {
            var c = rdr.GetOrdinal(nm);

            return rdr.GetInt64(c);
        }

        /// <summary>
        /// The nullable readers test IsDBNull first, so a NULL column gives null instead of a
        /// failed conversion.
        /// </summary>
        public static long? GetInt64Null(this SQLiteDataReader rdr, string nm)
        {
            var c = rdr.GetOrdinal(nm);

            if (rdr.IsDBNull(c)) return null;

            return rdr.GetInt64(c);
        }

        public static DateTime GetDateTime(this SQLiteDataReader rdr, string nm)
        {
            var c = rdr.GetOrdinal(nm);

            return rdr.GetDateTime(c);
        }

        public static DateTime? GetDateTimeNull(this SQLiteDataReader rdr, string nm)
        {
            var c = rdr.GetOrdinal(nm);

            if (rdr.IsDBNull(c)) return null;

            return rdr.GetDateTime(c);
        }


        /// <summary>
        /// Unlike the other plain readers, this one already maps a NULL column to null, so callers
        /// never need a separate GetStringNull.
        /// </summary>
        public static string GetString(this SQLiteDataReader rdr, string nm)
        {
            var c = rdr.GetOrdinal(nm);

            if (rdr.IsDBNull(c)) return null;

            return rdr.GetString(c);
        }

        public static decimal GetDecimal(this SQLiteDataReader rdr, string nm)
        {
            var c = rdr.GetOrdinal(nm);

            return rdr.GetDecimal(c);
        }

        public static decimal? GetDecimalNull(this SQLiteDataReader rdr, string nm)
        {
            var c = rdr.GetOrdinal(nm);

            if (rdr.IsDBNull(c)) return null;

            return rdr.GetDecimal(c);
        }

        /// <summary>
        /// Guids are stored as text and read back with Guid.Parse. A NULL column gives Guid.Empty
        /// rather than null, so callers cannot tell a missing value from an empty Guid.
        /// </summary>
        public static Guid GetGuid(this SQLiteDataReader rdr, string nm)
        {
            var c = rdr.GetOrdinal(nm);

            if (rdr.IsDBNull(c)) return default(Guid);

            return Guid.Parse(rdr.GetString(c));
        }
    }
}

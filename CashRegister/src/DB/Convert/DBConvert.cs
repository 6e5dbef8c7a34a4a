/*
 * Brings the local database up to the newest schema. The applied version is kept in DBVERSION;
 * each DBConvertItem above it runs, in version order, its Scripts and then its Datas in one
 * transaction, and the version is raised after each.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace CashRegister.DB.Setup.Convert
{
    internal static class DBConvert
    {
        /// <summary>
        /// Builds the list of schema versions; each DBConvertItem carries its version number plus
        /// the schema and data SQL it runs. Only version 1 exists, and it creates the tables from
        /// nothing.
        /// </summary>
        private static List<DBConvertItem> GetItems()
        {
            var v1 = new DBConvertItem(1);
            // These CREATE statements have no IF NOT EXISTS, so they can only succeed on a
            // database whose stored version is below 1; on existing tables they throw, and the
            // uncommitted transaction is not applied.
            v1.Scripts.Add(@"CREATE TABLE SHIFTS (ID integer primary key autoincrement, SHIFTID integer, DATEBEG datetime, DATEEND datetime,
                ODRFO text, ONAME text, TAXTIN text, TAXNAME text, RROFISCAL integer, RROLOCAL integer)");
            v1.Scripts.Add(@"CREATE TABLE CHECKHEAD (ID integer primary key autoincrement, SHIFTID integer, UID text, DOCTYPE integer, VER integer,
                TIN text, INN text, ORGNAME text, POINTNAME text, POINTADDR text, ORDERDATE datetime, ORDERNUM integer, ORDERTAXNUM integer,
                CASHDESKNUM integer, CASHREGISTERNUM integer, CASHIER text, TOTALSUM numeric)");
            v1.Scripts.Add(@"CREATE TABLE CHECKPAY (ID integer primary key autoincrement, CHECKID integer, PAYMENTFORM text, TOTALSUM numeric)");
            v1.Scripts.Add(@"CREATE TABLE CHECKTAX (ID integer primary key autoincrement, CHECKID integer, TAXCODE text, TAXPRC numeric, TAXSUM numeric)");
            v1.Scripts.Add(@"CREATE TABLE CHECKEXCISE (ID integer primary key autoincrement, CHECKID integer, EXCISECODE text, EXCISEPRC numeric, EXCISESUM numeric)");
            v1.Scripts.Add(@"CREATE TABLE CHECKBODY (ID integer primary key autoincrement, CHECKID integer, CODE text, UKTZED text, GOODSNAME text,
                UNITCODE text, UNITNAME text, AMOUNT numeric, PRICE numeric, LETTER text, LETTEREXCISE text, COST numeric)");
            v1.Scripts.Add(@"CREATE TABLE ZFORM (ID integer primary key autoincrement, SHIFTID integer, VER integer, UID text, TIN text, INN text,
                ORGNAME text, POINTNAME text, POINTADDR text, ORDERDATE datetime, ORDERNUM integer, ORDERTAXNUM integer, CASHDESKNUM integer,
                CASHREGISTERNUM integer, CASHIER text, SUMREAL numeric, SUMRET numeric, TOTALSUMREAL numeric, TAXSUMREAL numeric,
                FEESUMREAL numeric, TOTALSUMRET numeric, TAXSUMRET numeric, FEESUMRET numeric, SERVICEINPUT numeric, SERVICEOUTPUT numeric,
                ORDERCOUNT integer, ORDEREXPCOUNT integer, ORDERLAST integer, REPORTZERO integer)");
            v1.Scripts.Add(@"CREATE TABLE ZFORM_ZREALIZ (ID integer primary key autoincrement, ZFORMID integer, FORMPAYREAL text, SUMPAYREAL numeric)");
            v1.Scripts.Add(@"CREATE TABLE ZFORM_ZRET (ID integer primary key autoincrement, ZFORMID integer, FORMPAYRET text, SUMPAYRET numeric)");
            v1.Scripts.Add(@"CREATE TABLE ZFORM_ZTURNOVER (ID integer primary key autoincrement, ZFORMID integer, TURNOVERNAME text, TURNOVERTOTAL numeric)");
            v1.Scripts.Add(@"CREATE TABLE ZFORM_ZTAX (ID integer primary key autoincrement, ZFORMID integer, TAXNAME text, TAXTOTAL numeric)");
            v1.Scripts.Add(@"CREATE TABLE ZFORM_ZTURNOVERRET (ID integer primary key autoincrement, ZFORMID integer, TURNOVERNAMERET text, TURNOVERTOTALRET numeric)");
            v1.Scripts.Add(@"CREATE TABLE ZFORM_ZTAXRET (ID integer primary key autoincrement, ZFORMID integer, TAXNAMERET text, TAXTOTALRET numeric)");
            v1.Scripts.Add(@"CREATE TABLE GOODS (ID integer primary key autoincrement, CODE text, CODEU text, UKTZED text, GOODSNAME text, GOODSNAMEU text,
                UNITCODE text, UNITNAME text, PRICE numeric, TAXCODE text, TAXPRC numeric, EXCISECODE text, EXCISEPRC numeric)");
            v1.Scripts.Add(@"CREATE INDEX CHECKHEAD_SHIFTID ON CHECKHEAD (SHIFTID)");
            v1.Scripts.Add(@"CREATE INDEX CHECKHEAD_UID ON CHECKHEAD (UID)");

            // Sort uses DBConvertItem's own ordering, which Convert relies on to apply versions in
            // ascending order; with one item it changes nothing.
            var items = new List<DBConvertItem> { v1 };
            items.Sort();
            return items;
        }

        public static void Convert()
        {
            // The using block closes the connection after the conversion and also when a script
            // throws.
            using (SQLiteConnection conn = DBConnect.Open())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    // Created on first run, so a new database holds no row and reads as version 0.
                    cmd.CommandText = "CREATE TABLE IF NOT EXISTS DBVERSION (VER integer not null)";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "SELECT MAX(VER) FROM DBVERSION";
                    var res = cmd.ExecuteScalar();
                    // MAX over an empty table yields NULL, which comes back as DBNull; that and
                    // null both mean version 0, so every item runs.
                    int ver = res == null || res == System.DBNull.Value ? 0 : System.Convert.ToInt32(res);

                    foreach (var item in GetItems())
                    {
                        // Items at or below the stored version are skipped; e.g. with version 1
                        // stored, v1 is skipped and nothing runs.
                        if (item.Ver <= ver) continue;
                        using (var tr = conn.BeginTransaction())
                        {
                            // The shared command must be bound to the transaction, or its
                            // statements would not run inside it.
                            cmd.Transaction = tr;
                            // Schema scripts run before data statements, so the data can go into
                            // tables the same item just created.
                            foreach (var sql in item.Scripts) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
                            foreach (var sql in item.Datas) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
                            // DBVERSION keeps a single row: the old row is deleted and the new
                            // version inserted in the same transaction, so a failure leaves the
                            // previous version in place.
                            cmd.CommandText = "DELETE FROM DBVERSION; INSERT INTO DBVERSION (VER) VALUES (@VER)";
                            // Parameters are cleared before and after, so the next item's scripts
                            // do not carry a leftover VER parameter.
                            cmd.Parameters.Clear();
                            cmd.AddParamValue("VER", item.Ver);
                            cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();
                            // Commit makes the item's schema, data and version permanent together;
                            // an exception before it leaves that item unapplied and leaves
                            // Convert, so later items do not run.
                            tr.Commit();
                        }
                        ver = item.Ver;
                    }
                }
            }
        }
    }
}

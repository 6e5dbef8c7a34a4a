/*
 * Checks the import pipeline. The test class registers itself as the DAO factory, so transaction
 * calls and imported transfers end up in its own fields, and a row command registered per instance
 * records each saved or skipped row. Rows are committed in batches of two. A transfer whose source
 * and sequence were already imported has its rows skipped, and a failed transfer is rolled back
 * and can be imported again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Import;
using Core.Tools;
using Xunit;

namespace Core.Data.Tests
{
    public class ImportedRow
    {
        public int Code { get; set; }
    }

    public class ImportTests : ImportDAOFactory, IImportDAO
    {
        /// <summary>
        /// Transaction calls in order: begin, commit and rollback.
        /// </summary>
        readonly List<string> calls = new List<string>();
        /// <summary>
        /// Keys of transfers already imported, as source/sequence.
        /// </summary>
        readonly HashSet<string> imported = new HashSet<string>();
        /// <summary>
        /// Row callbacks in the order they ran, as "save n" or "skip n".
        /// </summary>
        readonly List<string> saved = new List<string>();

        public ImportTests()
        {
            // From here on the import code gets this instance as its DAO.
            RegisterDAOFactory(this);
            // The hash code in the element name sets this instance's command apart from any
            // registered by earlier instances in the same process.
            HandlerBuilder.RegisterTransactionAwareCommand<ImportedRow>("row" + GetHashCode(), r => r
                .OnSave(row => saved.Add("save " + row.Code))
                .OnSkip(row => saved.Add("skip " + row.Code)));
        }

        public override IImportDAO GetImportDAO() { return this; }
        /// <summary>
        /// Every transfer here has source S1 and sequence 9, so the first import to succeed marks
        /// all later ones as done.
        /// </summary>
        public bool WasImported(string source, string sequence) { return imported.Contains(source + "/" + sequence); }
        public void SaveImported(string source, string sequence, DateTime date) { imported.Add(source + "/" + sequence); }
        /// <summary>
        /// Commits after every two rows.
        /// </summary>
        public ICommitFrequencyController CreateCommitFrequencyController() { return new CountBasedCommitFrequencyController(2); }
        public void BeginTransaction() { calls.Add("begin"); }
        public void CommitTransaction() { calls.Add("commit"); }
        public void RollbackTransaction() { calls.Add("rollback"); }

        void Import(string rows)
        {
            // Each row tag is renamed to this instance's command name so that the parser routes
            // the rows to it.
            string xml = "<transfer><header><source><guid>S1</guid></source><sequence>9</sequence></header><body><data>" +
                         rows.Replace("<row>", "<row" + GetHashCode() + ">").Replace("</row>", "</row" + GetHashCode() + ">") +
                         "</data></body></transfer>";
            new ImportParser(new LoggersComposite()).ParseStream(new MemoryStream(Encoding.UTF8.GetBytes(xml)), new TransferRootHandler());
        }

        [Fact]
        public void DataIsCommittedByFrequencyAndATransferIsImportedOnce()
        {
            Import("<row><code>1</code></row><row><code>2</code></row><row><code>3</code></row>");
            Import("<row><code>1</code></row>");
            // Read as 4 from the CDATA section, then skipped like row 1 because S1/9 was already
            // imported.
            Import("<row><code><![CDATA[4]]></code></row>");

            Assert.Equal(new[] { "save 1", "save 2", "save 3", "skip 1", "skip 4" }, saved);
            // All four calls come from the first import: rows 1 and 2 fill a batch, row 3 opens a
            // second batch committed at the end; the skipped imports open no transaction.
            Assert.Equal(new[] { "begin", "commit", "begin", "commit" }, calls);
        }

        [Fact]
        public void AFailedImportIsRolledBackAndCanBeRepeated()
        {
            // Row 1 is saved, then "x" cannot be read as an int; the transaction is rolled back
            // and S1/9 is not marked, so the repeat below saves row 1 again.
            Assert.ThrowsAny<Exception>(() => Import("<row><code>1</code></row><row><code>x</code></row>"));
            Import("<row><code>1</code></row>");

            Assert.Equal(new[] { "begin", "rollback", "begin", "commit" }, calls);
            Assert.Equal(new[] { "save 1", "save 1" }, saved);
        }
    }
}

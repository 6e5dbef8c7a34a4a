using System;
using System.Collections.Generic;
using System.IO;
using Core.Import;
using Core.Tools;
using Core.Types;

namespace Examples
{
    // The imported entities must be public types.
    public class ImportedMessage
    {
        public string Text { get; set; }
    }

    public class ImportedItem
    {
        public int Code { get; set; }
        public string Name { get; set; }
        public Decimal2 Price { get; set; }
    }

    // import <transfer.xml>...: imports transfer documents in order with a "message" command and "item" data
    // entities, committing every two items; the import record is kept in memory, so a transfer given twice is
    // skipped the second time.
    static class XmlImport
    {
        // The caller's part: where imported data and the record of imported transfers are kept.
        class MemoryImportDAOFactory : ImportDAOFactory, IImportDAO
        {
            readonly HashSet<string> imported = new HashSet<string>();
            public MemoryImportDAOFactory() { RegisterDAOFactory(this); }
            public override IImportDAO GetImportDAO() { return this; }
            public bool WasImported(string source, string sequence) { return imported.Contains(source + "/" + sequence); }
            public void SaveImported(string source, string sequence, DateTime date)
            {
                imported.Add(source + "/" + sequence);
                Console.WriteLine("  recorded {0}/{1} of {2:yyyy-MM-dd HH:mm}", source, sequence, date);
            }
            public ICommitFrequencyController CreateCommitFrequencyController() { return new CountBasedCommitFrequencyController(2); }
            public void BeginTransaction() { Console.WriteLine("  begin"); }
            public void CommitTransaction() { Console.WriteLine("  commit"); }
            public void RollbackTransaction() { Console.WriteLine("  rollback"); }
        }

        public static int Run(string[] args)
        {
            new MemoryImportDAOFactory();
            HandlerBuilder.RegisterCommand<ImportedMessage>("message", r => r.OnParsed(m => Console.WriteLine("  command message: " + m.Text)));
            HandlerBuilder.RegisterTransactionAwareCommand<ImportedItem>("item", r => r
                .OnSave(i => Console.WriteLine("  save item {0} {1} {2}", i.Code, i.Name, i.Price.ToInvariantString()))
                .OnSkip(i => Console.WriteLine("  skip item {0}", i.Code)));
            foreach (string file in args)
            {
                Console.WriteLine(file + ":");
                var root = new TransferRootHandler();
                root.HeaderParsed = context => Console.WriteLine("  header " + context.ImportHeader);
                using (var stream = File.OpenRead(file))
                    new ImportParser(Log.Instance).ParseStream(stream, root);
            }
            return 0;
        }
    }
}

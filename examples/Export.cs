/*
 * Stores outgoing messages in memory and writes them out as one XML exchange file. Run creates the
 * storage and queue objects first, because each registers itself in its constructor and is reached
 * afterwards only through the shared Instance properties. Only then is the Sale creator registered
 * and messages requested from the factory. The queue keeps no list of its own: Add and Count go
 * straight to the DAO, and RequestSend rebuilds each stored record into a fresh message before
 * writing and deleting it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Core.Export;
using Core.Types;

namespace Examples
{
    // The serializers write public types only.
    public class ExportCashier
    {
        public int Number { get; set; }
        public string Name { get; set; }
    }

    public class ExportReceipt
    {
        public int Number { get; set; }
        public decimal Total { get; set; }
        public ExportCashier Cashier { get; set; }
    }

    // export <out.xml> <receipt>:<total>...: queues one persistent "Sale" message per argument, then sends the
    // queue as one XML exchange document: each message is stored, read back through the messages factory and
    // written with the recursive serializer (whole receipt) and the selective one (cashier left out).
    static class Export
    {
        class SaleMessage : BasePersistentMessage
        {
            /// <summary>
            /// Every new message starts with this same cashier. Serialize does not store the
            /// cashier, so a message rebuilt from storage gets this default cashier again.
            /// </summary>
            public ExportReceipt Receipt = new ExportReceipt { Cashier = new ExportCashier { Number = 3, Name = "Anna" } };
            public override bool PackageClosing { get { return false; } }
            public override string MessageType { get { return "Sale"; } }
            public override MessagePriority Priority { get { return MessagePriority.Medium; } }

            public override void ToXml(XmlWriter writer)
            {
                writer.WriteStartElement("Sale");
                // Both serializers take an XmlTextWriter, so the writer passed in must really be
                // one, or the cast throws InvalidCastException.
                Serializer.RecursiveSerializer.Serialize(Receipt, (XmlTextWriter)writer);
                writer.WriteStartElement("Summary");
                // The same receipt is written again, with Cashier named as the member to skip,
                // inside a Summary element nested in Sale.
                Serializer.SelectiveSerializer.Serialize(Receipt, (XmlTextWriter)writer, "Cashier");
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            public override string Serialize()
            {
                // The stored form is number:total with an invariant decimal point, e.g. receipt 12
                // totalling 4.5 becomes "12:4.5"; Deserialize reads the same layout.
                return Receipt.Number + ":" + Receipt.Total.ToString(CultureInfo.InvariantCulture);
            }

            public override void Deserialize(string data)
            {
                // Anything after a second colon is ignored. Input without a colon throws
                // IndexOutOfRangeException at parts[1], and non-numeric parts throw
                // FormatException.
                string[] parts = data.Split(':');
                Receipt.Number = int.Parse(parts[0], CultureInfo.InvariantCulture);
                Receipt.Total = decimal.Parse(parts[1], CultureInfo.InvariantCulture);
            }
        }

        class SaleMessageCreator : IOutgoingMessageCreator
        {
            public IOutgoingMessage Create() { return new SaleMessage(); }
        }

        // The caller's part: message storage in memory.
        class MemoryDAOFactory : OutgoingMessagesDAOFactory, IOutgoingMessagesDAO
        {
            /// <summary>
            /// Keyed by persistency id. lastId only grows, so the first message gets 1 and ids are
            /// not reused after deletes.
            /// </summary>
            readonly Dictionary<int, SerializedOutgoingMessage> stored = new Dictionary<int, SerializedOutgoingMessage>();
            int lastId;
            public MemoryDAOFactory() { RegisterDAOFactory(this); }
            public override IOutgoingMessagesDAO GetOutgoingMessagesDAO() { return this; }
            public void SaveMessage(IOutgoingMessage message)
            {
                // The id is set on the message before it is stored, so DeleteMessage can later
                // find the entry through PersistencyId.Value.
                message.PersistencyId = new IDClass(++lastId);
                stored[lastId] = new SerializedOutgoingMessage(lastId, message.MessageType, message.Serialize());
            }
            /// <summary>
            /// Returns a copy, so callers may delete entries while they loop over the result, as
            /// RequestSend does.
            /// </summary>
            public List<SerializedOutgoingMessage> FindAll() { return new List<SerializedOutgoingMessage>(stored.Values); }
            public void DeleteMessage(IOutgoingMessage message) { stored.Remove(message.PersistencyId.Value); }
            public void MarkAsInvalid(int id) { stored.Remove(id); }
        }

        // The caller's part: a queue that keeps persistent messages in the DAO and sends them to a file.
        class FileQueue : OutgoingMessagesQueue
        {
            readonly string path;
            public FileQueue(string path) { this.path = path; RegisterOutgoingMessagesQueue(this); }
            public override int Count { get { return OutgoingMessagesDAOFactory.Instance.GetOutgoingMessagesDAO().FindAll().Count; } }
            public override void Add(IOutgoingMessage message) { OutgoingMessagesDAOFactory.Instance.GetOutgoingMessagesDAO().SaveMessage(message); }

            public override void RequestSend()
            {
                IOutgoingMessagesDAO dao = OutgoingMessagesDAOFactory.Instance.GetOutgoingMessagesDAO();
                using (var stream = File.Create(path))
                {
                    XmlWriter xml = XmlHelper.CreateXmlWriter(stream);
                    XmlHelper.WriteHeader(xml, "7D1A2C4E-0000-4000-8000-000000000007", 7, "7D1A2C4E-0000-4000-8000-000000000001", 1);
                    xml.WriteStartElement("Body");
                    foreach (SerializedOutgoingMessage record in dao.FindAll())
                    {
                        IOutgoingMessage message = OutgoingMessagesFactory.Instance.GetOutgoingMessage(record.MessageType);
                        message.Deserialize(record.MessageData);
                        // Restoring the stored id ties the rebuilt message to its record, so the
                        // DeleteMessage call after writing removes that entry.
                        message.PersistencyId = new IDClass(record.Id);
                        message.ToXml(xml);
                        dao.DeleteMessage(message);
                    }
                    xml.WriteEndElement();
                    XmlHelper.CloseXml(xml);
                }
            }
        }

        public static int Run(string[] args)
        {
            // Created only so they register themselves.
            new MemoryDAOFactory();
            new FileQueue(args[0]);
            OutgoingMessagesFactory.Instance.RegisterOutgoingMessageCreator("Sale", new SaleMessageCreator());
            for (int i = 1; i < args.Length; i++)
            {
                var sale = OutgoingMessagesFactory.Instance.GetOutgoingMessage("Sale");
                sale.Deserialize(args[i]);
                OutgoingMessagesQueue.Instance.Add(sale);
            }
            // e.g. the arguments out.xml 1:9.99 2:5 print queued: 2, then left after send: 0,
            // since each message is deleted once written.
            Console.WriteLine("queued: " + OutgoingMessagesQueue.Instance.Count);
            OutgoingMessagesQueue.Instance.RequestSend();
            Console.WriteLine("left after send: " + OutgoingMessagesQueue.Instance.Count);
            Console.Write(File.ReadAllText(args[0]));
            return 0;
        }
    }
}

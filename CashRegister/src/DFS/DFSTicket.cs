/*
 * Parses a TICKET XML reply into a ticket object. ReadBytes reads the top-level UID, ERRORCODE,
 * ERRORTEXT and ORDERTAXNUM elements, then collects each ROWSERRORS/ROW into Rows. IsError is
 * derived from ErrorCode, and ToString joins the ticket and row error texts. ReadBytes never sets
 * Ver, ORDERDATE or OrderNum.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace CashRegister.DFS
{
    /// <summary>
    /// One row-level error read from a ROWSERRORS/ROW element.
    /// </summary>
    public class DFSTicketRows
    {
        //815) Код ошибки сформированного документа обмена
        public int ErrorCode { get; set; }
        //816) Текспояснения ошибки сформированного документа обмена documentcreateerrortext 
        public string ErrorText { get; set; }
    }

    public class DFSTicket
    {
        public int Ver { get; set; }
        //812) Уникальный системный ИД(GUID) документа
        public Guid Uid { get; set; }
        //617) Дата транзакции
        public DateTime ORDERDATE { get; set; }
        //618) Идентификатор кассового чека, который присваивается системой, равняется порядковому номеру чека передрегистрацией в локальном реестре РРО / ПРРО в смене
        public long OrderNum { get; set; }
        //619) Порядковый номер(Z-НОМЕР) переданного документа из таблицы локального реестра документов, принадлежащих РРО, зарегистрированных в реестре СП ГНСУ
        public long OrderTaxNum { get; set; }
        //815) Код ошибки сформированного документа обмена
        public int ErrorCode { get; set; }
        //816) Текспояснения ошибки сформированного документа обмена documentcreateerrortext 
        public string ErrorText { get; set; }
        /// <summary>
        /// Stays null until ReadBytes meets a ROW element, so ToString checks it for null.
        /// </summary>
        public List<DFSTicketRows> Rows { get; set; }

        public bool IsError
        {
            // Any non-zero code counts as an error. ErrorCode stays 0 when the reply has no
            // ERRORCODE element.
            get { return this.ErrorCode != 0; }
        }

        /// <summary>
        /// Only fields present in the XML are overwritten. Calling this twice on one instance
        /// therefore merges the values and appends rows.
        /// </summary>
        public void ReadBytes(byte[] data)
        {
            XmlDocument xd = new XmlDocument();
            using (MemoryStream ms = new MemoryStream(data))
            {
                // The encoding comes from the XML declaration or byte order mark. Malformed bytes
                // throw XmlException.
                xd.Load(ms);
            }

            // If the root is not TICKET, the method returns with nothing set.
            var xn = xd.SelectSingleNode("TICKET");
            if (xn == null)
                return;
            foreach (XmlNode x in xn.ChildNodes)
            {
                if (x.NodeType == XmlNodeType.Element)
                {
                    switch (x.Name)
                    {
                        case "UID":
                            // Each value is taken from the element's first child node. An empty
                            // element throws, and a bad GUID or number throws FormatException.
                            this.Uid = Guid.Parse(x.FirstChild.Value);
                            break;
                        case "ERRORCODE":
                            this.ErrorCode = int.Parse(x.FirstChild.Value);
                            break;
                        case "ERRORTEXT":
                            this.ErrorText = x.FirstChild.Value;
                            break;
                        case "ORDERTAXNUM":
                            this.OrderTaxNum = long.Parse(x.FirstChild.Value);
                            break;
                    }
                }
            }


            // Uses an absolute path, so only ROW elements directly under TICKET/ROWSERRORS are
            // collected.
            var xls = xd.SelectNodes("TICKET/ROWSERRORS/ROW");
            if (xls == null)
                return;
            foreach (var xl in xls)
            {
                if (((XmlNode)xl).ChildNodes == null) continue;
                var i = new DFSTicketRows();

                foreach (XmlNode x in ((XmlNode)xl).ChildNodes)
                {
                    if (x.NodeType == XmlNodeType.Element)
                    {
                        switch (x.Name)
                        {
                            case "ERRORCODE":
                                i.ErrorCode = int.Parse(x.FirstChild.Value);
                                break;
                            case "ERRORTEXT":
                                i.ErrorText = x.FirstChild.Value;
                                break;
                        }
                    }
                }
                // Created lazily, so a reply without ROW elements leaves Rows null.
                if (this.Rows == null) this.Rows = new List<DFSTicketRows>();
                this.Rows.Add(i);
            }

        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Returns empty whenever ErrorCode is 0, even if Rows holds entries.
            if (!this.IsError)
            {
                return String.Empty;
            }
            if (!string.IsNullOrEmpty(ErrorText))
            {
                sb.Append(this.ErrorText);
            }
            if (this.Rows != null)
            {
                foreach (var i in this.Rows)
                {
                    // A newline goes only between texts. For example, ErrorText "A" with row texts
                    // "B" and "C" gives A, B and C on three lines. With no ErrorText, the first
                    // row text starts the string.
                    if (sb.Length > 0)
                    {
                        sb.Append(Environment.NewLine);
                    }
                    sb.Append(i.ErrorText);
                }
            }

            return sb.ToString();
        }

    }
}

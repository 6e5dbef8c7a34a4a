/*
 * Notification carrying a newly added receipt entry, whose log text lists each of its positions.
 */
namespace SelfCheckout.Engine.Notifications;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using System.Text;

public class ReceiptItemAddedNotification: INotification
{
    public ReceiptItemAddedNotification(ReceiptEntryDto newItem)
    {
        NewItem = newItem;
    }

    public ReceiptEntryDto NewItem { get; private set; }

    public string NotificationName
    {
        get
        {
            return "ReceiptItemAddedNotification";
        }
    }

    public string AdditionalLogInfo
    {
        get
        {
            // Produces a header line then one line per position, such as "Milk: PLU = 123;
            // quantity = 2"; an entry without positions yields only the header.
            var sb = new StringBuilder();
            sb.AppendLine("New Receipt Item:");
            foreach (var position in NewItem.Positions)
            {
                sb.AppendFormat("{0}: PLU = {1}; quantity = {2}", position.Article.ArticleName, position.FullPlu, position.Quantity);
                sb.AppendLine();
            }

            return sb.ToString();
        }
    }
}

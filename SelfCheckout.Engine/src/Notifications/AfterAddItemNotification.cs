/*
 * Carries the article just added and its PLU as a notification. Its log fragment joins the article
 * name, PLU and document flag in brackets.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Notifications
{
	public class AfterAddItemNotification : INotification
	{
		public ArticleDto Article { get; }

		public string Plu { get; }

		public AfterAddItemNotification(ArticleDto article, string plu)
		{
			Article = article;
			Plu = plu;
		}

		public string NotificationName => nameof(AfterAddItemNotification);

		/// <summary>
		/// Only a null name falls back to NULL. For example, name Milk, PLU 123 and not a document
		/// give [Milk:123:False].
		/// </summary>
		public string AdditionalLogInfo => $"[{Article.ArticleName ?? "NULL"}:{Plu}:{Article.IsDocument}]";
	}
}

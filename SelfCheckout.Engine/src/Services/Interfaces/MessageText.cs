/*
 * Says where a message's text comes from: a resource key, a literal, both, or a generator.
 * Instances exist only through the static factories, and each factory leaves the sources it does
 * not use null.
 */
using System;

namespace SelfCheckout.Engine.Services.Interfaces
{
	public class MessageText
	{
		private readonly string _textResourceKey;
		private readonly string _literalText;
		private readonly MessageGenerator _messageGenerator;

		public static MessageText Resource(string resourceKey)
		{
			return new MessageText(resourceKey, null, null);
		}

		public static MessageText Literal(string literalText)
		{
			return new MessageText(null, literalText, null);
		}

		/// <summary>
		/// The only factory that sets two sources at once.
		/// </summary>
		public static MessageText ResourceAndLiteral(string resourceKey, string literalText)
		{
			return new MessageText(resourceKey, literalText, null);
		}

		/// <summary>
		/// The function is wrapped, not called, so the text is produced each time
		/// GeneratedText.Text is read.
		/// </summary>
		public static MessageText Generated(Func<string> textGenerator)
		{
			var generator = new MessageGenerator(textGenerator);
			return new MessageText(null, null, generator);
		}

		private MessageText(string textResourceKey, string literalText, MessageGenerator messageGenerator)
		{
			_textResourceKey = textResourceKey;
			_literalText = literalText;
			_messageGenerator = messageGenerator;
		}

		public string TextResourceKey
		{
			get { return _textResourceKey; }
		}

		public string LiteralText
		{
			get { return _literalText; }
		}

		public MessageGenerator GeneratedText
		{
			get { return _messageGenerator; }
		}
	}

}

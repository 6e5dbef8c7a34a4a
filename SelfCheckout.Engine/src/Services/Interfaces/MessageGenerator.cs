/*
 * Wraps a text function so the text is produced anew on each read of Text. Text is null when no
 * function was given.
 */
using System;

namespace SelfCheckout.Engine.Services.Interfaces
{
	public class MessageGenerator
	{
		private readonly Func<string> textGenerator;

		public MessageGenerator(Func<string> textGenerator)
		{
			this.textGenerator = textGenerator;
		}

		public string Text
		{
			get { return textGenerator?.Invoke(); }
		}
	}
}

/*
 * Turns a MessageViewModel into a StackPanel of wrapping TextBlocks, all styled by the converter
 * parameter. The panel holds an optional title, the message text and a bound generated message.
 * The title is a localization key: it is bound through LocExtension when TranslationSource has a
 * translation for it, and is otherwise shown as formatted text. Any other value yields a panel
 * holding one fixed text.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Engine.Views
{
	public class MessageToContentConverter : MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var message = value as MessageViewModel;

			StackPanel panel = new StackPanel();

			if(message != null)
			{
				string title = message.LocalizedMessageKey;
				string content = message.Message;

				var generatedContent = message.GeneratedMessage;

				// For this key the content becomes the key's suffix and is not shown on its own.
				// For example, content "PaperOut" gives the title "ScoMessage.PaperOut".
				if(title == "ScoMessage.Other")
				{
					title = "ScoMessage." + content;
					content = string.Empty;
				}

				if(!string.IsNullOrWhiteSpace(title))
				{
					TextBlock titleBlock = GetTextBlock(parameter);

					// A lookup result equal to the key is taken to mean there is no translation,
					// so the formatted key itself is shown.
					if(TranslationSource.Instance[title] != title)
					{
						LocExtension translation = new LocExtension(title);
						titleBlock.SetBinding(TextBlock.TextProperty, translation);
					}
					else
					{
						titleBlock.Text = FormatMessage(title);
					}
					panel.Children.Add(titleBlock);
				}

				if (!string.IsNullOrWhiteSpace(content))
				{
					TextBlock contentBlock = GetTextBlock(parameter);

					contentBlock.Text = FormatMessage(content);
					panel.Children.Add(contentBlock);
				}

				if(generatedContent != null)
				{
					TextBlock generatedContentBlock = GetTextBlock(parameter);

					// The block binds to GeneratedMessageValue on the message, so the text follows
					// that property rather than holding a copy.
					Binding b = new Binding();
					b.Source = message;
					b.Path = new PropertyPath("GeneratedMessageValue");

					generatedContentBlock.SetBinding(TextBlock.TextProperty, b);
					panel.Children.Add(generatedContentBlock);
				}
			}
			else
			{
				TextBlock emptyBlock = GetTextBlock(parameter);

				emptyBlock.Text = "Treść komunikatu";
				panel.Children.Add(emptyBlock);
			}

			return panel;
		}

		private TextBlock GetTextBlock(object parameter)
		{
			var tb = new TextBlock();

			// A parameter that is not a Style leaves the block unstyled.
			tb.Style = parameter as Style;

			tb.TextWrapping = TextWrapping.Wrap;

			return tb;
		}

		private string FormatMessage(string message)
		{
			if(TrimWhitespaces)
			{
				// Each whitespace character, including newlines and tabs, becomes one space; runs
				// are not merged.
				message = Regex.Replace(message, @"\s", " ");
			}

			if (MaxLength.HasValue)
			{
				if (message.Length > MaxLength)
				{
					// With MaxLength 20, a 30-character message keeps 14 characters plus " (...)",
					// which totals 20. A MaxLength of 6 or less leaves the text whole.
					if (MaxLength.Value - 6 > 0)
					{
						message = message.Substring(0, MaxLength.Value - 6) + " (...)";
					}
				}
			}

			return message;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		public int? MaxLength { get; set; }
		public bool TrimWhitespaces { get; set; }
	}
}

/*
 * Message content for dialogs, built only through static factories as a resource key, literal
 * text, both, or a generator. The private constructor means only those four shapes exist, and
 * readers check which of TextResourceKey, LiteralText and GeneratedText are set.
 */
using System;
using Core.Types;

namespace SelfCheckout.Engine.Interfaces
{
   public class MessageText
   {
      private readonly string _textResourceKey;
      private readonly string _literalText;
      private readonly MessageGenerator _messageGenerator;

      [NotNull]
      public static MessageText Resource([NotNull] string resourceKey)
      {
         // The factories do not check arguments, so a null key is stored as given.
         return new MessageText(resourceKey, null, null);
      }

      [NotNull]
      public static MessageText Literal([NotNull] string literalText)
      {
         return new MessageText(null, literalText, null);
      }

      [NotNull]
      public static MessageText ResourceAndLiteral([NotNull] string resourceKey, [NotNull] string literalText)
      {
         return new MessageText(resourceKey, literalText, null);
      }

      /// <summary>
      /// The function is wrapped, not called here; its text is produced each time
      /// GeneratedText.Text is read.
      /// </summary>
      [NotNull]
      public static MessageText Generated([NotNull] Func<string> textGenerator)
      {
         var messageGenerator = new MessageGenerator(textGenerator);
         return new MessageText(null, null, messageGenerator);
      }

      private MessageText([CanBeNull] string textResourceKey, [CanBeNull] string literalText, [CanBeNull] MessageGenerator messageGenerator)
      {
         _textResourceKey = textResourceKey;
         _literalText = literalText;
         _messageGenerator = messageGenerator;
      }

      [CanBeNull]
      public string TextResourceKey
      {
         get { return _textResourceKey; }
      }

      [CanBeNull]
      public string LiteralText
      {
         get { return _literalText; }
      }

      [CanBeNull]
      public MessageGenerator GeneratedText
      {
         get { return _messageGenerator; }
      }
   }

   /// <summary>
   /// Wraps a text function. Text runs it on every read, so two reads can differ, and gives null
   /// when the function is null.
   /// </summary>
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

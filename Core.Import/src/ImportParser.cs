/*
 * Streams an XML document through a stack of node handlers. An element is either a value node of
 * the handler on top, whose text goes to SetValue when it ends, or gets a child handler from that
 * top handler; the child is started, pushed, and later popped and ended with its text. Unknown
 * elements get a NullNodeHandler, which swallows their whole subtree. One ImportContext is created
 * per parse and given to each handler that starts, and its transaction controller, if one exists,
 * is told when the import ends.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Core.Tools;
using Core.Types;
using System.Xml;

namespace Core.Import
{
	[Flags]
	public enum ImportParserParameters
	{
		IgnoreElementCase = 1,
		DontLogUnknownNodes = 2,
	}

    public class ImportParser
	{
		public ImportParser([NotNull]ILogger logger) : this(logger, ImportParserParameters.IgnoreElementCase)
		{}
		
		public ImportParser([NotNull]ILogger logger, ImportParserParameters parameters)
		{
			this.logger = logger;
			this.parameters = parameters;
		}

		public void ParseStream([NotNull]Stream inputStream, [NotNull]INodeHandler rootHandler) 
		{
			ParseStream(inputStream, rootHandler, null);
		}

		public void ParseStream([NotNull]Stream inputStream, [NotNull]INodeHandler rootHandler, 
			[CanBeNull]Hashtable contextProperties)
		{
            Stack nodeHandlerStack = new Stack();

			bool valueNodeEncountered = false;
			string lastValueNodeName = string.Empty;
			const string ConstEmptyString = "";

            string textBeginning = null;
            StringBuilder textBuilder = new StringBuilder();

			XmlTextReader reader = null;
			try 
			{
				using(var importContext = new ImportContext(logger, this, contextProperties))
				{
					nodeHandlerStack.Push(rootHandler);
					rootHandler.SetImportContext(importContext); 

					reader = new XmlTextReader(inputStream);
					// With no resolver, external DTDs and entities are not fetched.
					reader.XmlResolver = null;
					reader.Normalization=true;
					reader.WhitespaceHandling = WhitespaceHandling.Significant;

					CultureInfo invariantCulture = CultureInfo.InvariantCulture;
					while (reader.Read())
					{
						XmlNodeType nodeType = reader.NodeType;
						switch (nodeType)
						{
							case XmlNodeType.Element:
								string nodeName;
								// Lowercased with the invariant culture so names match the handler
								// tables, which are registered in lowercase.
								if (0 != (parameters & ImportParserParameters.IgnoreElementCase))
									nodeName = reader.Name.ToLower(invariantCulture);
								else
									nodeName = reader.Name;
								bool isEmptyElement = reader.IsEmptyElement;
								IDictionary attrs = null;
								if (reader.HasAttributes)
								{
									attrs = new Hashtable();
									// Attribute keys are lowercased whether or not
									// IgnoreElementCase is set.
									while(reader.MoveToNextAttribute())
										attrs[reader.LocalName.ToLower()] = reader.Value;
								}

								INodeHandler topHandler = (INodeHandler)nodeHandlerStack.Peek();
								// Value nodes are not pushed. The flag and the name remembered
								// here tell the matching EndElement to call SetValue on the same
								// top handler.
								valueNodeEncountered = topHandler.HasValueSetter(nodeName);
								lastValueNodeName = nodeName;

								if (!valueNodeEncountered)
								{
									INodeHandler handler = topHandler.GetNodeHandler(nodeName, attrs);
									if (null == handler)
									{
										if (0 == (parameters & ImportParserParameters.DontLogUnknownNodes))
										{
											logger.LogWarning(
												"Node handler for XML element '{0}' not found! XML line: {1}, column: {2}.",
												nodeName, reader.LineNumber, reader.LinePosition);
										}
										// NullNodeHandler returns itself for every child, so the
										// unknown element and everything inside it are consumed
										// with no effect.
										handler = new NullNodeHandler();
									}
									handler.SetImportContext(importContext);
									handler.OnStartNode(attrs);
									// An empty element is started and ended at once with empty
									// text, because no EndElement follows it.
									if (isEmptyElement)
										handler.OnEndNode(ConstEmptyString);
									else
										nodeHandlerStack.Push(handler);
								}
								else
								{
									// An empty value element gets no EndElement, so its value is
									// set to empty text now and the flag is cleared.
									if (isEmptyElement)
									{
										((INodeHandler)nodeHandlerStack.Peek()).SetValue(lastValueNodeName, ConstEmptyString);
										valueNodeEncountered = false;
									}
								}
								break;
							case XmlNodeType.EndElement:
								string currentText = null;
                                currentText = textBeginning;
                                textBeginning = null;
							    // A single text chunk is kept in textBeginning, while several
							    // chunks are joined in textBuilder. The builder wins when it holds
							    // text, and it is emptied for the next element.
							    if (textBuilder.Length > 0)
							    {
							        currentText = textBuilder.ToString();
							        textBuilder.Length = 0;
							    }

							    if (currentText == null) currentText = ConstEmptyString;
								// The top handler is still the one that owns this value node,
								// because value nodes are never pushed.
								if (valueNodeEncountered)
								{
									((INodeHandler)nodeHandlerStack.Peek()).SetValue(lastValueNodeName, currentText);
									valueNodeEncountered = false;
								}
								else
								{    
									((INodeHandler)nodeHandlerStack.Pop()).OnEndNode(currentText);
								}
								break;
							case XmlNodeType.CDATA:
							case XmlNodeType.Text:
#region Text appending when text is split to chunks inside one node

                                // Inside one element TEXT can be split to chunks.

                                // for cheaper usage, keeping value of first chunk in text beginning
                                if (textBeginning == null)
								    textBeginning = reader.Value;
                                else
                                {
                                    // if there are more chunks - we are using StringBuilder
                                    if (textBuilder.Length == 0)
                                        textBuilder.Append(textBeginning);
                                    // Example: chunks "ab" then "cd" leave textBeginning as "ab";
                                    // the second chunk copies "ab" into the builder and appends
                                    // "cd", giving "abcd".
                                    textBuilder.Append(reader.Value);
                                }
                                #endregion
								break;
						}
					}

					// Set only if a data element was started. It is called inside the using block,
					// before the context disposes the controller.
					if(importContext.TransactionController != null)
					{
						importContext.TransactionController.OnEndImport();
					}
				}
			}
			catch (AlreadyImportedException)
			{}
			catch (ThreadAbortException)
			{ throw; }
			catch (ThreadInterruptedException)
			{ throw; }
			catch (Exception ex) 
			{ 
				// An AlreadyImportedException ends the parse quietly, and thread aborts or
				// interrupts are rethrown without logging. Any other exception is logged with the
				// reader's last line, or "unknown" if no reader was created, and then rethrown.
				logger.LogCriticalError("ImportParser:ParseStream: Error while parsing stream - " +
					"(Last line processed: {0}.)", reader != null? reader.LineNumber.ToString(CultureInfo.InvariantCulture) : "unknown");
				logger.LogCriticalError(ex.Message); 
				logger.LogCriticalError("Stack trace: " + ex.StackTrace); 
				throw;
			}
		}  

		#region Fields

		private readonly ILogger logger;
		private ImportParserParameters parameters;

		#endregion

		#region Properties

		/// <summary>
		/// Shared with ImportContext.IgnoreElementCase, which sets and clears bits in this value.
		/// </summary>
		internal ImportParserParameters ImportParserParameters
		{
			get
			{
				return parameters;
			}
			set
			{
				parameters = value;
			}
		}

		#endregion
	}

	/// <summary>
	/// Handler for unknown elements: it accepts no values, returns itself for any child, and
	/// ignores start, end and context.
	/// </summary>
	internal class NullNodeHandler : INodeHandler
	{
		#region INodeHandler Members

		public INodeHandler GetNodeHandler(string nodeName, IDictionary attributes)
		{
			return this;
		}

		public bool HasValueSetter(string nodeName)
		{
			return false;
		}

		public void SetValue(string nodeName, string value)
		{
			throw new Exception("Not implemented.");
		}

		public void OnStartNode(IDictionary attributes)
		{
		}

		public void OnEndNode(string text)
		{
		}

		public void SetImportContext(ImportContext importContext)
		{
		}

		#endregion
	}

	/// <summary>
	/// Ends a parse early; ParseStream catches it without logging and returns.
	/// </summary>
	internal class AlreadyImportedException: Exception
	{}
}

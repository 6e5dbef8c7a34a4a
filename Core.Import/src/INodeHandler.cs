/*
 * Contracts that drive an XML import. A node handler is told when an element starts, with its
 * attributes, and when it ends, with its text. Creators supply the handlers, entity handlers raise
 * OnParsed with the finished entity, and transaction-aware handlers carry a Save or Skip status
 * for their entity.
 */
using System;
using System.Collections;

namespace Core.Import
{
	/// <summary>
	/// Handles one XML element: hands out handlers for child elements and takes the values of
	/// value elements.
	/// </summary>
	public interface INodeHandler
	{
		INodeHandler GetNodeHandler(string nodeName, IDictionary attributes);
		bool HasValueSetter(string nodeName);
		void SetValue(string nodeName, string value);
		void SetImportContext(ImportContext importContext);
		void OnStartNode(IDictionary attributes);
		void OnEndNode(string text);
	}

	public interface INodeHandlerCreator
	{
		INodeHandler Create();
	}

	public interface IEntityHandlerResult<T> : INodeHandler
	{
		event Action<T> OnParsed;
	}

	public enum EntitySaveStatus
	{
		Save,
		Skip
	}

	public interface ITransactionAwareEntityHandler : INodeHandler
	{
		EntitySaveStatus SaveStatus { get; set; }
	}

	public interface ITransactionAwareEntityHandlerCreator
	{
		ITransactionAwareEntityHandler Create();
	}

	/// <summary>
	/// ImportTransactionController asks this after each processed entity; true makes it commit and
	/// begin a new transaction.
	/// </summary>
	public interface ICommitFrequencyController
	{
		bool CommitNeeded();
	}

	public delegate void OnHeaderParsed(ImportContext importContext);
	public delegate void OnActorParsed(Actor actor);
	public delegate void OnDateTimeParsed(DateTime dateTime);
	public delegate void OnNDateTimeParsed(Core.Types.NDateTime dateTime);
	public delegate void OnSqlDateTimeParsed(System.Data.SqlTypes.SqlDateTime dateTime);
}

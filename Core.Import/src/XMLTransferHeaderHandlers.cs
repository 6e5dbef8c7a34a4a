/*
 * Handlers and data classes for a transfer document. TransferRootHandler expects a transfer
 * element that holds a header and a body. The header handler fills the context's shared Header,
 * and nested handlers parse date, source and destination and pass them back through callbacks. The
 * body sends command elements to CommandHandlersFactory and data elements to
 * TransactionAwareEntityHandlersFactory, and each data handler gets a save or skip status from the
 * transaction controller.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using Core.Types;

namespace Core.Import
{

	/// <summary>
	/// Plain data holder for a source or destination, filled by ActorHandler through the base class
	/// property setters.
	/// </summary>
	public class Actor
	{
		#region Fields

		private string guid;
		private int number;
		private string id;
		private string name;
		private string version;
		private string siteId;

		#endregion

		#region Properties

		public string Guid
		{
			get
			{
				return guid;
			}
			set
			{
				guid = value;
			}
		}


		public int Number
		{
			get
			{
				return number;
			}
			set
			{
				number = value;
			}
		}


		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}


		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}


		public string Version
		{
			get
			{
				return version;
			}
			set
			{
				version = value;
			}
		}


		public string SiteId
		{
			get
			{
				return siteId;
			}
			set
			{
				siteId = value;
			}
		}

		#endregion

		/// <summary>
		/// Shows only Guid, Number and Id.
		/// </summary>
		public override string ToString()
		{
			return String.Format("Guid: '{0}'; Number: {1}; Id: {2}", guid, number, id);
		}
	}

	/// <summary>
	/// Header data for one import; ImportContext creates one per parse, and HeaderHandler fills
	/// that same instance.
	/// </summary>
	public class Header
	{
		#region Fields

		private DateTime date;
		private string sequence;
		private int protocolVersion;
		private Actor source;
		private Actor destination;

		#endregion

		#region Properties

		public string Sequence
		{
			get
			{
				return sequence;
			}
			set
			{
				sequence = value;
			}
		}


		public DateTime Date
		{
			get
			{
				return date;
			}
			set
			{
				date = value;
			}
		}


		public int ProtocolVersion
		{
			get
			{
				return protocolVersion;
			}
			set
			{
				protocolVersion = value;
			}
		}


		public Actor Source
		{
			get
			{
				return source;
			}
			set
			{
				source = value;
			}
		}


		public Actor Destination
		{
			get
			{
				return destination;
			}
			set
			{
				destination = value;
			}
		}

		#endregion

		public override string ToString()
		{
			// An absent source or destination element is shown as empty.
			return String.Format(
				"Date: {0}; Sequence: '{1}'; ProtocolVersion: {2}; Source: ({3}); Destination: ({4}).",
				date, sequence, protocolVersion, source, destination
			);
		}
	}

	/// <summary>
	/// Mutable date parts filled one at a time from child elements. Any setter marks the instance
	/// as modified, and the mark is never cleared.
	/// </summary>
	public class Date
	{
		#region Fields

		private int year;
		private int month;

		private int day;
		private int hour;
		private int minute;
		private int second;

		private bool wasModified;

		#endregion

		#region Properties
		
		public int Year
		{
			get
			{
				return year;
			}
			set
			{
				year = value;
				wasModified = true;
			}
		}

	
		public int Month
		{
			get
			{
				return month;
			}
			set
			{
				month = value;
				wasModified = true;
			}
		}

		public int Day
		{
			get
			{
				return day;
			}
			set
			{
				day = value;
				wasModified = true;
			}
		}

		public int Hour
		{
			get
			{
				return hour;
			}
			set
			{
				hour = value;
				wasModified = true;
			}
		}

		public int Minute
		{
			get
			{
				return minute;
			}
			set
			{
				minute = value;
				wasModified = true;
			}
		}

		public int Second
		{
			get
			{
				return second;
			}
			set
			{
				second = value;
				wasModified = true;
			}
		}

		#endregion

		public bool WasModified()
		{
			return wasModified;
		}

		public DateTime GetDateTime()
		{
			// All parts start at zero, so calling this before a valid year, month and day are set
			// throws ArgumentOutOfRangeException from the DateTime constructor.
			return new DateTime(Year, Month, Day, Hour, Minute, Second);
		}
	}

	public class TransferRootHandler : BaseNodeHandler
	{
		#region Fields

		private readonly TransferHandler transferHandler;

		#endregion

		/// <summary>
		/// Registered names are lowercase, so with IgnoreElementCase off the elements must be
		/// written in lowercase to match.
		/// </summary>
		public TransferRootHandler()
		{
			transferHandler = new TransferHandler();
			RegisterNodeHandler("transfer", transferHandler);
		}

		/// <summary>
		/// Callback to be used after the header has been parsed.
		/// </summary>
		public OnHeaderParsed HeaderParsed
		{
			// Passed through TransferHandler to HeaderHandler, so setting it here reaches the
			// handler that invokes it.
			get
			{
				return transferHandler.HeaderParsed;
			}
			set
			{
				transferHandler.HeaderParsed = value;
			}
		}
	}

	public class TransferHandler : BaseNodeHandler
	{
		#region Fields

		private readonly HeaderHandler headerHandler;

		#endregion

		public TransferHandler()
		{
			headerHandler = new HeaderHandler();
			RegisterNodeHandler("header", headerHandler);
			RegisterNodeHandler("body", new BodyHandler());
		}

		internal OnHeaderParsed HeaderParsed
		{
			get
			{
				return headerHandler.HeaderParsed;
			}
			set
			{
				headerHandler.HeaderParsed = value;
			}
		}
	}

	public class HeaderHandler : BaseEntityHandler
	{
		#region Fields

		private OnHeaderParsed headerParsed;

		#endregion

		/// <summary>
		/// Date, Source and Destination are left out of the automatic setters because nested
		/// handlers parse those elements and set them through the callbacks below.
		/// </summary>
		public HeaderHandler() : base(typeof(Header), new string[] {"Date", "Source", "Destination"})
		{
			RegisterNodeHandler("date", new DateTimeHandler(new OnDateTimeParsed(SetDate)));
			RegisterNodeHandler("source", new ActorHandler(new OnActorParsed(SetSource)));
			RegisterNodeHandler("destination", new ActorHandler(new OnActorParsed(SetDestination)));
		}

		internal OnHeaderParsed HeaderParsed
		{
			get
			{
				return headerParsed;
			}
			set
			{
				headerParsed = value;
			}
		}

		#region BaseEntityHandler Members

		protected override object GetEntity()
		{
			// Returns the context's shared header instead of a new object, so parsed values land
			// in ImportContext.ImportHeader.
			return Context.ImportHeader;
		}

		public override void OnEntityParsed()
		{
			// Runs when the header element ends, after any nested date, source and destination
			// elements have already ended and been stored.
			if (headerParsed != null)
				headerParsed(Context);
			base.OnEntityParsed();
		}

		#endregion

		private void SetDate(DateTime dateTime)
		{
			// Context is available here because the parser set it on this handler before it
			// started the header element that contains the date.
			Context.ImportHeader.Date = dateTime;
		}

		private void SetSource(Actor actor)
		{
			Context.ImportHeader.Source = actor;
		}

		private void SetDestination(Actor actor)
		{
			Context.ImportHeader.Destination = actor;
		}
	}

	public class DateTimeHandler : BaseEntityHandler
	{
		#region Fields

		private Date date;
		private readonly OnDateTimeParsed onDateTimeParsed;

		#endregion

		public DateTimeHandler(OnDateTimeParsed onDateTimeParsed): base(typeof(Date))
		{
			this.onDateTimeParsed = onDateTimeParsed;
		}

		protected override object GetEntity()
		{
			// Also kept in a field because the base class does not expose the entity it stores;
			// OnEntityParsed reads it back from here.
			return date = new Date();
		}

		#region BaseEntityHandler Members

		public override void OnEntityParsed()
		{
			// There is no WasModified check here: a date element with no parts gives zeros, and
			// the DateTime constructor throws.
			onDateTimeParsed(new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second));
		}

		#endregion
	}

	public class SqlDateTimeHandler : BaseEntityHandler
	{
		#region Fields

		private Date date;
		private readonly OnSqlDateTimeParsed onDateTimeParsed;

		#endregion

		public SqlDateTimeHandler(OnSqlDateTimeParsed onDateTimeParsed) : base(typeof(Date))
		{
			this.onDateTimeParsed = onDateTimeParsed;
		}

		#region BaseEntityHandler Members

		protected override object GetEntity()
		{
			return date = new Date();
		}

		public override void OnEntityParsed()
		{
			// With no part set, a default SqlDateTime is passed instead of an invalid DateTime;
			// otherwise the DateTime is converted to SqlDateTime implicitly.
			if(date.WasModified())
				onDateTimeParsed(new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second));
			else
				onDateTimeParsed(new SqlDateTime());
		}

		#endregion
	}

	public class NDateTimeHandler : BaseEntityHandler
	{
		#region Fields

		private Date date;
		private readonly OnNDateTimeParsed onDateTimeParsed;

		#endregion

		public NDateTimeHandler(OnNDateTimeParsed onDateTimeParsed) : base(typeof(Date))
		{
			this.onDateTimeParsed = onDateTimeParsed;
		}

		#region BaseEntityHandler Members

		protected override object GetEntity()
		{
			return date = new Date();
		}

		public override void OnEntityParsed()
		{
			// Follows the same rule as SqlDateTimeHandler, passing a default NDateTime for a date
			// with no parts set.
			if (date.WasModified())
				onDateTimeParsed(new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second));
			else
				onDateTimeParsed(new NDateTime());
		}

		#endregion
	} 

	public class ActorHandler : BaseEntityHandler
	{
		#region Fields

		private Actor actor;
		private readonly OnActorParsed onActorParsed;

		#endregion

		public ActorHandler(OnActorParsed onActorParsed) : base(typeof(Actor))
		{
			this.onActorParsed = onActorParsed;
		}

		#region BaseEntityHandler Members

		protected override object GetEntity()
		{
			// A new Actor is made per element and handed to the callback when the element ends, so
			// source and destination get separate instances.
			return actor = new Actor();
		}

		public override void OnEntityParsed()
		{
			onActorParsed(actor);
		}

		#endregion
	}

	public class BodyHandler : BaseNodeHandler
	{
		public BodyHandler()
		{
			// Each BodyHandler creates its own commands and data handlers.
			RegisterNodeHandler("commands", new CommandsHandler());
			RegisterNodeHandler("data", new DataHandler());
		}
	}

	public class CommandsHandler : INodeHandler
	{
		#region INodeHandler Members

		public INodeHandler GetNodeHandler(string nodeName, IDictionary attributes)
		{
			// Every child element name is looked up as a command. A null result makes the parser
			// log a warning, unless that is turned off, and skip the element.
			return CommandHandlersFactory.Instance.GetCommandHandler(nodeName);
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

		/// <summary>
		/// The context is not kept; the parser passes it to each command handler it starts.
		/// </summary>
		public void SetImportContext(ImportContext importContext)
		{
		}

		#endregion
	}

	public sealed class DataHandler : INodeHandler
	{
		#region Fields

		private ImportContext importContext;

		#endregion

		#region INodeHandler Members

		public INodeHandler GetNodeHandler(string nodeName, IDictionary attributes)
		{
			var handler = TransactionAwareEntityHandlersFactory.Instance.GetHandler(nodeName);
			if (handler != null)
			{
				// The status is decided for each entity element from the transaction controller at
				// the moment the element is looked up.
				handler.SaveStatus = importContext.TransactionController.IsImportable ? EntitySaveStatus.Save : EntitySaveStatus.Skip;
			}
			return handler;
		}

		public void OnStartNode(IDictionary attributes)
		{
			// Created once per context from its header. GetNodeHandler depends on it, and the
			// parser calls OnStartNode before it asks for any child handler.
			if (importContext.TransactionController == null)
				importContext.TransactionController = new ImportTransactionController(importContext.ImportHeader);
		}

		public void OnEndNode(string text)
		{ }

		public bool HasValueSetter(string nodeName)
		{
			return false;
		}

		public void SetValue(string nodeName, string value)
		{
			throw new Exception("Not implemented.");
		}

		public void SetImportContext(ImportContext importContext)
		{
			// Stored because OnStartNode and GetNodeHandler reach the transaction controller
			// through it.
			this.importContext = importContext;
		}

		#endregion
	}
}

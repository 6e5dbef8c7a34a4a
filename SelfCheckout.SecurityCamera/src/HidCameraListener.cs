/*
 * Recognises configured key sequences typed into any WPF window and publishes a matching
 * SecurityCamera event for each one. Key presses and releases reach KeyDown and KeyUp through
 * class handlers and are copied into one subject per sequence length. Each subject is buffered
 * into a sliding window that TryGetAcceptableSignal looks up in acceptableSignalsByFrameSize. A
 * match names an event class, which is created by reflection and pushed to subscribers. The
 * listener also feeds its own events to a history serializer that writes them to a rolling log
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using SelfCheckout.SecurityCamera.Configurations;
using SelfCheckout.SecurityCamera.Events;
using SelfCheckout.SecurityCamera.Helpers;
using SelfCheckout.SecurityCamera.Interfaces;
using SelfCheckout.Tools;
using System.IO;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Key = System.Windows.Input.Key;

namespace SelfCheckout.SecurityCamera
{
	internal class HidCameraListener : ICustomerDetectionService
	{
		/// <summary>
		/// Two key events are equal only when both the concrete type and the key match, so list
		/// comparison can tell a press from a release of the same key.
		/// </summary>
		private abstract class KeyEvent 
		{
			public Key Key { get; }

			protected KeyEvent(Key key)
			{
				Key = key;
			}

			public override bool Equals(object obj)
			{
				var keyEvent = obj as KeyEvent;
				if (keyEvent == null)
					return false;

				if (GetType() != obj.GetType())
					return false;

				if (!Key.Equals(keyEvent.Key))
					return false;

				return true;
			}

			public override int GetHashCode()
			{
				return this.GetHashCodeOnProperties();
			}
		}

		private class KeyDownEvent : KeyEvent
		{
			public KeyDownEvent(Key key) : base(key)
			{
			}
		}

		private class KeyUpEvent : KeyEvent
		{
			public KeyUpEvent(Key key) : base(key)
			{
			}
		}

		/// <summary>
		/// Lists are compared in order. The XOR hash ignores order, so lists holding the same
		/// events in another order share a hash but still compare unequal.
		/// </summary>
		private class KeyEventListComparer : IEqualityComparer<List<KeyEvent>>
		{
			public bool Equals(List<KeyEvent> x, List<KeyEvent> y)
			{
				return x.SequenceEqual(y);
			}

			public int GetHashCode(List<KeyEvent> obj)
			{
				var hashCode = 0;
				foreach (var keyEvent in obj)
				{
					hashCode ^= keyEvent.GetHashCode();
				}

				return hashCode;
			}
		}

		/// <summary>
		/// Writes the listener's events to a dedicated log file as XML and drops consecutive events
		/// that the comparer treats as equal.
		/// </summary>
		private class SecurityCameraEventHistorySerializer
		{
			private readonly SecurityCameraEventHistorySerializationStrategy serializationStrategy = new SecurityCameraEventHistorySerializationStrategy();

			private class SecurityCameraEventHistorySerializationStrategy
			{
				private ILog logger;
				private readonly object syncRoot = new object();

				private const string RepositoryName = "SecurityCameraEventRepository";
				private const string LoggerName = "SecurityCameraEventLogger";

				private class SecurityCameraEventXmlSerializer : ISecurityCameraEventVisitor
				{
					private readonly XmlWriter writer;

					/// <summary>
					/// Each event becomes one indented element named after its class, with a
					/// TriggerTime child and no XML declaration.
					/// </summary>
					public static void Serialize(TextWriter writer, SecurityCameraEvent @event)
					{
						var settings = new XmlWriterSettings
						{
							OmitXmlDeclaration = true,
							Indent = true,
							NewLineOnAttributes = true
						};

						using (var xmlWriter = XmlWriter.Create(writer, settings))
						{
							var serializer = new SecurityCameraEventXmlSerializer(xmlWriter);
							@event.Accept(serializer);
						}
					}

					private SecurityCameraEventXmlSerializer(XmlWriter writer)
					{
						this.writer = writer;
					}

					public void Visit(SecurityCameraCustomerInSightEvent @event)
					{
						Write(new XElement(@event.GetType().Name,
								new XElement("TriggerTime", @event.TriggerTime)));
					}
					
					public void Visit(SecurityCameraCustomerOutOfSightEvent @event)
					{
						Write(new XElement(@event.GetType().Name,
							new XElement("TriggerTime", @event.TriggerTime)));
					}

					private void Write(XElement element)
					{
						element.WriteTo(writer);
					}
				}

				public void Serialize(SecurityCameraEvent @event)
				{
					using (var stringWriter = new StringWriter())
					{
						SecurityCameraEventXmlSerializer.Serialize(stringWriter, @event);
						GetLogger().Info(stringWriter.ToString());
					}
				}

				/// <summary>
				/// The logger is created once under a lock because Serialize runs from thread-pool
				/// tasks that may overlap. If building the repository throws, the error is logged
				/// at debug level and the lookup still runs, falling back to the type logger when
				/// it yields null.
				/// </summary>
				private ILog GetLogger()
				{
					lock (syncRoot)
					{
						if (logger == null)
						{
							try
							{
								CreateLoggerRepository();
							}
							catch (Exception exception)
							{
								LogManager.GetLogger(typeof(SecurityCameraEventHistorySerializationStrategy)).Debug(exception);
							}

							logger = LogManager.GetLogger(RepositoryName, LoggerName) ?? LogManager.GetLogger(typeof(SecurityCameraEventHistorySerializationStrategy));
						}
					}

					return logger;
				}

				private void CreateLoggerRepository()
				{
					// The pattern writes only the message, so each entry is the XML text. Files
					// roll by size at 5MB, and up to 100 backups are kept.
					RollingFileAppender appender = new RollingFileAppender
					{
						File = "logs\\SecurityCamera.log",
                        ImmediateFlush = true,
						AppendToFile = true,
						MaximumFileSize = "5MB", 	// Maximum size of your log file (Here it is 5MB)
						MaxSizeRollBackups = 100, 	// Maximum number of backup files that are kept before
													//the oldest is erased
						RollingStyle = RollingFileAppender.RollingMode.Size,
						Name = "SecurityCameraEventAppender",
						Layout = new PatternLayout("%message%newline")
					};
					appender.ActivateOptions();

					BasicConfigurator.Configure(LoggerManager
						.CreateRepository(RepositoryName), appender);
				}
			}

			/// <summary>
			/// Each event that passes the filter is serialized in a Task.Run task, so file writing
			/// stays off the WPF thread that raised the key event.
			/// </summary>
			public SecurityCameraEventHistorySerializer(IObservable<SecurityCameraEvent> securityCameraService)
			{
				securityCameraService
					.DistinctUntilChanged(new OnlyEventTypeSecurityCameraEventComparer())
					.Subscribe(data =>
					{
						Task.Run(() =>
						{
							serializationStrategy.Serialize(data);
						});
					});
			}
		}

		/// <summary>
		/// Maps a sequence length in keys to a dictionary that goes from the expanded down/up event
		/// list to the signal name.
		/// </summary>
		private readonly Dictionary<int, Dictionary<List<KeyEvent>, string>> acceptableSignalsByFrameSize =
			new Dictionary<int, Dictionary<List<KeyEvent>, string>>();

		private readonly List<HidSignal> hidSignals;
		private readonly SecurityCameraEventHistorySerializer securityCameraEventSerializer;
		private readonly Subject<SecurityCameraEvent> eventHistoryObservers = new Subject<SecurityCameraEvent>();
		private readonly Subject<KeyEvent> keyEventPipe = new Subject<KeyEvent>();
		/// <summary>
		/// Holds one subject per distinct sequence length, and each subject feeds its own sliding
		/// buffer.
		/// </summary>
		private readonly List<Subject<KeyEvent>> keyEventPipes = new List<Subject<KeyEvent>>();

		public HidCameraListener(IEnumerable<HidSignal> hidSignals)
		{
			this.hidSignals = hidSignals.ToList();

			CreateAcceptableSignalsDictionary();

			securityCameraEventSerializer = new SecurityCameraEventHistorySerializer(this);

			// Class handlers on Window with handledEventsToo set to true receive preview key
			// events from every window, even events another handler marked handled.
			EventManager.RegisterClassHandler(typeof(Window), Keyboard.PreviewKeyDownEvent, new KeyEventHandler(KeyDown), true);
			EventManager.RegisterClassHandler(typeof(Window), Keyboard.PreviewKeyUpEvent, new KeyEventHandler(KeyUp), true);
		}

		public IDisposable Subscribe(IObserver<SecurityCameraEvent> observer)
		{
			return eventHistoryObservers.Subscribe(observer);
		}

		private void CreateAcceptableSignalsDictionary()
		{

			// Signals are grouped by key count. Each key name is parsed into a Key and expanded to
			// a down event followed by an up event, so ["F1","F2"] becomes Down F1, Up F1, Down
			// F2, Up F2. Enum.Parse throws on an unknown name, and ToDictionary throws when two
			// signals share the same sequence.
			hidSignals.GroupBy(x => x.Sequence.Count)
				.Select(g =>
					new
					{
						FrameSize = g.Key,
						SignalDict = g.ToDictionary(
							signal => signal.Sequence.Select(item =>
							{
								var key = (Key) Enum.Parse(typeof(Key), item);
								return new List<KeyEvent> {new KeyDownEvent(key), new KeyUpEvent(key)};
							}).SelectMany(a => a).ToList(),
							signal => signal.Name,
							new KeyEventListComparer())
					}).ToList().ForEach(a =>
					{
						acceptableSignalsByFrameSize.Add(a.FrameSize, a.SignalDict);

						var keyEventPipe = new Subject<KeyEvent>();
						keyEventPipes.Add(keyEventPipe);

						// Buffer(2N, 1) emits the last 2N events after each event, starting once
						// 2N have arrived, so a two-key signal is checked against every run of
						// four consecutive events. A signal with an empty sequence gives a count
						// of 0, which Buffer rejects.
						keyEventPipe.Buffer(a.FrameSize * 2, 1)
							.Subscribe(sequence =>
							{
								string signalName;
								if (!TryGetAcceptableSignal(sequence, out signalName))
									return;

								// The signal name selects the class: "CustomerInSight" resolves to
								// SecurityCameraCustomerInSightEvent. A name with no such class
								// gives a null type, and CreateInstance then throws.
								var eventType = Assembly.GetAssembly(typeof(HidCameraListener)).GetType($"SelfCheckout.SecurityCamera.Events.SecurityCamera{signalName}Event");

								var @event = (SecurityCameraEvent) Activator.CreateInstance(eventType);

								UpdateHistory(@event);
							});
					});
		}

		private void KeyDown(object sender, KeyEventArgs e)
		{
			keyEventPipe.OnNext(new KeyDownEvent(e.Key));
			
			keyEventPipes.ForEach(pipe =>
			{
				pipe.OnNext(new KeyDownEvent(e.Key));
			});
		}

		private void KeyUp(object sender, KeyEventArgs e)
		{
			keyEventPipe.OnNext(new KeyUpEvent(e.Key));
			keyEventPipes.ForEach(pipe =>
			{
				pipe.OnNext(new KeyUpEvent(e.Key));
			});
		}

		private bool TryGetAcceptableSignal(IList<KeyEvent> sequence, out string signalName)
		{
			Dictionary<List<KeyEvent>, string> dict;
			// Half the window length gives the key count. The window is copied into a List because
			// the dictionary keys are lists compared by KeyEventListComparer.
			if (acceptableSignalsByFrameSize.TryGetValue(sequence.Count / 2, out dict))
				return dict.TryGetValue(new List<KeyEvent>(sequence), out signalName);

			signalName = null;
			return false;
		}

		private void UpdateHistory(SecurityCameraEvent @event)
		{
			eventHistoryObservers.OnNext(@event);
		}
	}
}

/*
 * Creators that give each thread one handler and return that handler again on every later request
 * from the same thread. The abstract bases hold a ThreadLocal whose factory is the virtual
 * CreateNodeHandler. Subclasses build handlers from a delegate or a parameterless constructor. The
 * plain and transaction-aware families match one another and differ only in the handler interface
 * they return.
 */
using System;
using System.Threading;

namespace Core.Import
{
	/// <summary>
	/// Hands each thread its own handler, built on the thread's first request, since handlers keep
	/// the entity being parsed.
	/// </summary>
	public abstract class PerThreadSafeNodeHandlerCreator : INodeHandlerCreator
	{
		/// <summary>
		/// After the first Value read on a thread, every later Create on that thread returns the
		/// same handler, so one handler serves that thread's successive elements.
		/// </summary>
		private readonly ThreadLocal<INodeHandler> handler;

		protected PerThreadSafeNodeHandlerCreator()
		{
			// Binding the virtual method here works because ThreadLocal calls it only at a
			// thread's first Value read. By then the derived constructor has set
			// newHandlerFunctor; calling it directly here would find that field still null.
			handler = new ThreadLocal<INodeHandler>(CreateNodeHandler);
		}

		public INodeHandler Create()
		{
			return handler.Value;
		}

		protected abstract INodeHandler CreateNodeHandler();
	}

	public class FuncPerThreadSafeNodeHandlerCreator : PerThreadSafeNodeHandlerCreator
	{
		/// <summary>
		/// It is called once per thread; if it returned one shared instance, every thread would get
		/// the same handler.
		/// </summary>
		private readonly Func<INodeHandler> newHandlerFunctor;

		public FuncPerThreadSafeNodeHandlerCreator(Func<INodeHandler> newHandlerFunctor)
		{
			this.newHandlerFunctor = newHandlerFunctor;
		}

		protected override INodeHandler CreateNodeHandler()
		{
			return newHandlerFunctor();
		}
	}

	/// <summary>
	/// The new() constraint lets the handler type act as its own factory.
	/// </summary>
	public class GenericPerThreadSafeNodeHandlerCreator<T> : PerThreadSafeNodeHandlerCreator where T : INodeHandler, new()
	{
		protected override INodeHandler CreateNodeHandler()
		{
			return new T();
		}
	}

	/// <summary>
	/// The transaction-aware twin of PerThreadSafeNodeHandlerCreator.
	/// </summary>
	public abstract class PerThreadSafeTransactionAwareEntityHandlerCreator : ITransactionAwareEntityHandlerCreator
	{
		private readonly ThreadLocal<ITransactionAwareEntityHandler> handler;

		protected PerThreadSafeTransactionAwareEntityHandlerCreator()
		{
			handler = new ThreadLocal<ITransactionAwareEntityHandler>(CreateNodeHandler);
		}

		public ITransactionAwareEntityHandler Create()
		{
			return handler.Value;
		}

		protected abstract ITransactionAwareEntityHandler CreateNodeHandler();
	}

	/// <summary>
	/// Delegate-based like FuncPerThreadSafeNodeHandlerCreator, but returns transaction-aware
	/// handlers.
	/// </summary>
	public class FunPerTchreadSafeTransactionAwareEntityHandlerCreator : PerThreadSafeTransactionAwareEntityHandlerCreator
	{
		private readonly Func<ITransactionAwareEntityHandler> newHandlerFunctor;

		public FunPerTchreadSafeTransactionAwareEntityHandlerCreator(Func<ITransactionAwareEntityHandler> newHandlerFunctor)
		{
			this.newHandlerFunctor = newHandlerFunctor;
		}

		protected override ITransactionAwareEntityHandler CreateNodeHandler()
		{
			return newHandlerFunctor();
		}
	}

	public class GenericPerThreadSafeTransactionAwareEntityHandlerCreator<T> : PerThreadSafeTransactionAwareEntityHandlerCreator
		where T : ITransactionAwareEntityHandler, new()
	{
		protected override ITransactionAwareEntityHandler CreateNodeHandler()
		{
			return new T();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;

namespace Core.Tools
{
  public abstract class SingleArgBaseEvent<TEventArgument> : BaseEvent
  {
    public void Subscribe(Action<TEventArgument> action)
    {
      lock (_syncRoot) OnEvent += action;
    }

    public void SubscribeAsWeakReference(Action<TEventArgument> action)
    {
      // The holder's Execute is what gets subscribed, so Unsubscribe with the original action will
      // not remove it; it is dropped only by purging after its target is collected.
      lock (_syncRoot) OnEvent += new WeakDelegateHolder(action, _purgeList).Execute;
    }

    public void Unsubscribe(Action<TEventArgument> action)
    {
      lock(_syncRoot) OnEvent -= action;
    }

    public void Publish(TEventArgument argument)
    {
      // The delegate is copied to a local so that a concurrent subscribe or unsubscribe cannot
      // make it null between the check and the call.
      Action<TEventArgument> @event = OnEvent;

      if (@event != null) @event(argument);

      // Holders whose target died are queued during this call and removed here, after every
      // subscriber has run.
      PurgeWeakDelegateHolders();
    }

    private void PurgeWeakDelegateHolders()
    {
      lock (_purgeList)
      {
        if (_purgeList.Count == 0) return;

        // Lock order is always the purge list first, then _syncRoot.
        lock (_syncRoot)
        {
          foreach (var weakDelegateHolder in _purgeList)
            OnEvent -= weakDelegateHolder.Execute;

          _purgeList.Clear();
        }
      }
    }

    private event Action<TEventArgument> OnEvent;
    private ICollection<WeakDelegateHolder> _purgeList = new List<WeakDelegateHolder>();
    private readonly object _syncRoot = new object();

    protected SingleArgBaseEvent() {}

    private class WeakDelegateHolder
    {
      private readonly WeakReference _weakReference;
      private readonly MethodInfo _methodInfo;
      private ICollection<WeakDelegateHolder> _purgeList;

      public WeakDelegateHolder(Action<TEventArgument> action, ICollection<WeakDelegateHolder> purgeList)
      {
        // A weak reference to the action's target, so the subscription does not keep it alive
        _weakReference = new WeakReference(action.Target);

        // The method is stored so that it can be invoked on the target later
        _methodInfo = action.Method;

        _purgeList = purgeList;

        // Static methods or a null target have nothing to hold weakly, so such actions are
        // rejected.
        if (_methodInfo.IsStatic || action.Target == null) throw new ArgumentException("action cannot be static!");
      }

      public void Execute(TEventArgument arg)
      {
        /*
         * If the weak reference's target is no longer alive, this holder is put aside for purging later.
         * Otherwise, the method is called on the target.
         */

        object target = _weakReference.Target;
        // The target is read once into a local so it stays alive for the invoke even if collected
        // right after.
        if (target != null)
          _methodInfo.Invoke(target, new object[] {arg});
        else
          lock (_purgeList)
            _purgeList.Add(this);
      }
    }
  }
}

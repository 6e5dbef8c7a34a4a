/*
 * Identifies a permission request by a fresh GUID string and the Caliburn.Micro screen that owns
 * it.
 */
using System;
using Caliburn.Micro;

namespace SelfCheckout.Tools.Wpf
{
	public class PermissionContext
	{
		public PermissionContext(IScreen owner)
		{
			Guid = System.Guid.NewGuid().ToString();
			Owner = owner;
		}

		public string Guid { get; }

		public IScreen Owner { get; }

		/// <summary>
		/// Reads the runtime type of Owner, so Owner must be non-null when this is read.
		/// </summary>
		public Type OwnerType => Owner.GetType();
	}
}

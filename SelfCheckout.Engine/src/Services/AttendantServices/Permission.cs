/*
 * Result of an access-right check that doubles as a disposable lease. It records whether the right
 * was granted and whether the holder is an attendant, and logs its creation. On Dispose it runs
 * the optional invalidation action and logs again.
 */
using System;
using log4net;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public class Permission : IDisposable
	{
		private readonly Action dispose;
		private readonly ILog logger = LogManager.GetLogger(typeof(Permission));

		public Permission(
			Action dispose, 
			bool granted, 
			bool isAttendant, 
			string accessRightId,
			PermissionContext context)
		{
			this.dispose = dispose;
			Granted = granted;
			IsAttendant = isAttendant;
			AccessRightId = accessRightId;
			Context = context;

			// A null Context logs an empty owner type and guid. The last flag shows whether an
			// invalidation action was supplied.
			logger.Info($"Permission for right ({AccessRightId}) granted ({Granted}) in context: [{Context?.OwnerType}] {{{Context?.Guid}}} with invalidation ({dispose != null})");
		}

		public bool IsAttendant { get; }

		public bool Granted { get; }

		public string AccessRightId { get; set; }

		public PermissionContext Context { get; }

		public void Dispose()
		{
			// With no action, Dispose only logs. Each call to Dispose runs the action again.
			dispose?.Invoke();
			logger.Info($"Permission for right ({AccessRightId}) disposed in context: [{Context?.OwnerType}] {{{Context?.Guid}}} AttendantInformation invalidated ({dispose != null})");
		}
	}
}

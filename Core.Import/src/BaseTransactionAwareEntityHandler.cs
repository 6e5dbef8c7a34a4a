using System;

namespace Core.Import
{
	public abstract class BaseTransactionAwareEntityHandler : BaseEntityHandler, ITransactionAwareEntityHandler
	{
		#region Fields

		private EntitySaveStatus _saveStatus;

		#endregion

		protected BaseTransactionAwareEntityHandler(Type entityType) : base(entityType)
		{
			// Defaults to skip, so nothing is saved unless the data handler marks the handler for
			// saving.
			_saveStatus = EntitySaveStatus.Skip;
		}

		protected BaseTransactionAwareEntityHandler(Type entityType, params string[] propertyNamesToOmit) :
			base(entityType, propertyNamesToOmit)
		{
			_saveStatus = EntitySaveStatus.Skip;
		}

		#region ITransactionAwareEntityHandler Members

		public EntitySaveStatus SaveStatus
		{
			get
			{
				return _saveStatus;
			}
			set
			{
				_saveStatus = value;
			}
		}

		/// <summary>
		/// Called by OnEntityParsed when SaveStatus = EntitySaveStatus.Save.
		/// Override in child transaction-aware implementations to save entities.
		/// </summary>
		public virtual void OnSaveEntity()
		{}

		/// <summary>
		/// Called by OnEntityParsed when SaveStatus = EntitySaveStatus.Skip.
		/// Override in child transaction-aware implementations to skip entities.
		/// </summary>
		public virtual void OnSkipEntity()
		{}

		/// <summary>
		/// It is called after each node of entity is successfully parsed.
		/// Do not implement this method in child implementations, override
		/// methods OnSaveEntity and OnSkipEntity, which are called 
		/// according to SaveStatus field.
		/// </summary>
		public sealed override void OnEntityParsed()
		{
			if (_saveStatus == EntitySaveStatus.Save)
				OnSaveEntity();
			else
				OnSkipEntity();
            
		    // Counts skipped entities as well, so commit frequency follows parsed elements, not
		    // saved ones.
		    Context.TransactionController.NotifyEntityProcessed();
		}

		#endregion
	}
}

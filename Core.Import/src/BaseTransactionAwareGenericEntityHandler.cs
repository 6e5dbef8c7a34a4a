using System;

namespace Core.Import
{
	/// <summary>
	/// Base transaction aware class for easier implementation of 
	/// entity import handlers, which create instances of entities
	/// and let the base class auto-fill these entities from XML.
	/// </summary>
	public class BaseTransactionAwareGenericEntityHandler<T> : BaseAbstractGenericEntityHandler<T>, ITransactionAwareEntityHandler
		where T : new()
	{
        #region Fields
        private EntitySaveStatus saveStatus;
        #endregion

        #region Constructors

        public BaseTransactionAwareGenericEntityHandler(params string[] propertyNamesToOmit)
            :base(propertyNamesToOmit)
		{
		}

		#endregion

		#region Events

        public event Action<T> OnSaveEntity;
        public event Action<T> OnSkipEntity;

		#endregion


        /// <summary>
        /// It is called after each node of entity is successfully parsed.
        /// </summary>
        public sealed override void OnEntityParsed()
        {
            // Save status is set by the data handler before the node starts; the default value of
            // the field is used if nothing set it.
            if (saveStatus == EntitySaveStatus.Save)
            {
                if (OnSaveEntity != null)
                    OnSaveEntity(Entity);
            }
            else
            {
                if (OnSkipEntity != null)
                    OnSkipEntity(Entity);
            }
            // Every parsed entity, saved or skipped, counts towards the transaction controller's
            // commit decision, so Context must be set before the node ends.
            Context.TransactionController.NotifyEntityProcessed();
        }

        #region ITransactionAwareEntityHandler Members


        public EntitySaveStatus SaveStatus
        {
            get
            {
                return saveStatus;
            }
            set
            {
                saveStatus = value;
            }
        }

        #endregion
    }
}

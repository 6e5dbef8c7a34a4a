/*
 * Base for XML node handlers. Child handlers are looked up by element name in a table kept by each
 * instance, and value nodes are refused by default. The end callback that takes text forwards to a
 * parameterless OnEndNode, which subclasses override.
 */
using System.Collections;
using System.Collections.Generic;

namespace Core.Import
{
	public abstract class BaseNodeHandler : INodeHandler
	{
		#region Fields

		private IDictionary<string, INodeHandler> nodeNameToNodeHandler;
		private ImportContext _importContext;

		#endregion

		protected BaseNodeHandler()
		{
			nodeNameToNodeHandler = new Dictionary<string, INodeHandler>();
		}

		protected ImportContext Context
		{
			get
			{
				return _importContext;
			}
		}

		#region INodeHandler Members

		public void RegisterNodeHandler(string nodeName, INodeHandler nodeHandler)
		{
			// Names are stored lowercased with the current culture, but GetNodeHandler looks a
			// name up exactly as passed. Matching therefore depends on the caller passing
			// lowercase names, as the parser does under IgnoreElementCase.
			nodeNameToNodeHandler[nodeName.ToLower()] = nodeHandler;
		}

		public virtual INodeHandler GetNodeHandler(string nodeName, IDictionary attributes)
		{
			INodeHandler handler;
			nodeNameToNodeHandler.TryGetValue(nodeName, out handler);
			// Returns null for an unregistered name; the parser then substitutes a
			// NullNodeHandler.
			return handler;
		}

		public virtual bool HasValueSetter(string nodeName)
		{
			return false;
		}

		public virtual void SetValue(string nodeName, string value)
		{
			throw new System.InvalidOperationException("BaseNodeHandler: SetValue");
		}

		public void SetImportContext(ImportContext importContext)
		{
			_importContext = importContext;
		}

		public virtual void OnStartNode(IDictionary attributes)
		{
        }

		public virtual void OnEndNode(string textValue)
		{
			OnEndNode();
        }

		#endregion
        public virtual void OnEndNode()
        {
            
        }
	}
}

/*
 * Declares begin and end pairs around user events and user methods; only the two begin calls
 * declare exceptions.
 */
using IKVM.Attributes;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	public interface IClientHelpers
	{
		[Throws(new[] { "com.wn.retail.cm.posif.EventException" })]
		void beginUserEvent(bool b);
		
		[Throws(new[] { "com.wn.retail.cm.posif.MethodException" })]
		void beginUserMethod(bool b);
		
		void endUserEvent();
		
		void endUserMethod();
	}
}

namespace com.wn.retail.cm.posif
{
	/// <summary>
	/// The methods every client may call on the server: the end-to-end methods.
	/// </summary>
	public interface IStandardMethods : IEndToEndMethods
	{
	}
}

namespace com.wn.retail.cm.posif
{
	/// <summary>
	/// The events the server sends to every client: the end-to-end events.
	/// </summary>
	public interface IStandardEvents : IEndToEndEvents
	{
	}
}

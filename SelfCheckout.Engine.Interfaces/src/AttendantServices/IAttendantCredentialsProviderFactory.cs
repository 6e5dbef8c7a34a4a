/*
 * Creates a credentials provider; verification services receive this factory rather than a
 * provider.
 */
namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
	public interface IAttendantCredentialsProviderFactory
	{
		IAttendantCredentialsProvider Create();
	}
}

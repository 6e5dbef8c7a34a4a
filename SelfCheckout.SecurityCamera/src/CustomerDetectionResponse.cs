/*
 * Holds the detection server's answer; a default instance has IsDetected false.
 */
namespace SelfCheckout.SecurityCamera
{
	public class CustomerDetectionResponse
	{
		public bool IsDetected { get; set; }
	}
}

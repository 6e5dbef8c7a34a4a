/*
 * Declares a second operation group, none of whose members take IfcAuthenticationData as input,
 * and every member reports an IfcResult. The four confirmation and input requests instead hand
 * authentication data back as an out parameter along with the response.
 */
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary
{
	public interface IIfcPosEventsGroup
	{
		void PrinterNearEndOfPaper(out IfcResult result);
		void PrinterOutOfPaper(out IfcResult result);
		void PrinterProblem(IfcMessage message, out IfcResult result);
		void SignatureRequired(IfcMessage message, out IfcResult result);
		void AttendantStatusText(IfcMessage message, out IfcResult result);
		/// <summary>
		/// The attendant requests take a handlingPolicy string, which their customer counterparts
		/// lack.
		/// </summary>
		void AttendantConfirmationRequest(IfcConfirmationDescriptor confirmationDescriptor, string handlingPolicy, out IfcAuthenticationData authenticationData, out string response, out IfcResult result);
		/// <summary>
		/// Besides the response text, this returns IfcMsrData and an entryMethod string, so a
		/// caller must look at all three to learn how the value was supplied.
		/// </summary>
		void AttendantInputRequest(IfcInputDescriptor inputDescriptor, string handlingPolicy, out IfcAuthenticationData authenticationData, out string response, out IfcMsrData msrData, out string entryMethod, out IfcResult result);
		void CustomerStatusText(IfcMessage message, out IfcResult result);
		void CustomerConfirmationRequest(IfcConfirmationDescriptor confirmationDescriptor, out IfcAuthenticationData authenticationData, out string response, out IfcResult result);
		void CustomerInputRequest(IfcInputDescriptor inputDescriptor, out IfcAuthenticationData authenticationData, out string response, out IfcMsrData msrData, out string entryMethod, out IfcResult result);
		/// <summary>
		/// Takes a descriptor and handlingPolicy but returns no response or authentication data,
		/// unlike AttendantConfirmationRequest.
		/// </summary>
		void NbAttendantConfirmationRequest(IfcNbAttConfDescriptor nbAttConfDescriptor, string handlingPolicy, out IfcResult result);
		void DeviceStatusChange(string device, string property, string value, out IfcResult result);
		void PosStatusChange(IfcMessage reason, out IfcResult result);
		void Activate(string action, out IfcResult result);
		void GetDeviceStatusList(out System.Collections.IList deviceStatusList, out IfcResult result);
	}
}

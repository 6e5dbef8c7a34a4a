using System;
using System.Collections;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Methods;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Internal;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Internal
{
	/// <summary>
	/// An implementation of group: PosEventsGroup for C# side.
	/// </summary>
	public class PosEventsGroupChannelSender : ChannelSender, IIfcPosEventsGroup
	{
		/// <summary>
		/// Constructs a new instance of this C# event implementation class with the
		/// given parameters.
		/// </summary>
		/// <param name="channelManager">
		/// The channel manager to use for this new instance.
		/// </param>
		/// <param name="hostName">
		/// The host name.
		/// </param>
		/// <param name="portNr">
		/// The port nr.
		/// </param>
		public PosEventsGroupChannelSender(ChannelManager channelManager, string hostName, int portNr)
			: base(hostName, portNr)
		{
			// Nothing more to do.
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method printerNearEndOfPaper.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void PrinterNearEndOfPaper(out IfcResult result)
		{
			PrinterNearEndOfPaperMethod call = new PrinterNearEndOfPaperMethod();
			RunMethod(call);
			result = ((IfcPrinterNearEndOfPaperReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method printerOutOfPaper.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void PrinterOutOfPaper(out IfcResult result)
		{
			PrinterOutOfPaperMethod call = new PrinterOutOfPaperMethod();
			RunMethod(call);
			result = ((IfcPrinterOutOfPaperReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method printerProblem.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="message">
		/// Message that provides information about the problem
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void PrinterProblem(IfcMessage message, out IfcResult result)
		{
			PrinterProblemMethod call = new PrinterProblemMethod();
			call.Message = message;
			RunMethod(call);
			result = ((IfcPrinterProblemReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method signatureRequired.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="message">
		/// A message to be displayed at the POS indicating 
		/// the signature should be requested
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void SignatureRequired(IfcMessage message, out IfcResult result)
		{
			SignatureRequiredMethod call = new SignatureRequiredMethod();
			call.Message = message;
			RunMethod(call);
			result = ((IfcSignatureRequiredReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method attendantStatusText.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="message">
		/// Message display instructions.
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void AttendantStatusText(IfcMessage message, out IfcResult result)
		{
			AttendantStatusTextMethod call = new AttendantStatusTextMethod();
			call.Message = message;
			RunMethod(call);
			result = ((IfcAttendantStatusTextReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method attendantConfirmationRequest.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="confirmationDescriptor">
		/// Detailed information about the confirmation request.
		/// </param>
		/// <param name="handlingPolicy">
		/// Instructions about how the confirmation request should be handled.
		/// </param>
		/// <param name="authenticationData">
		/// Optional data that may be requested from the implementing code
		/// of this interface.
		/// </param>
		/// <param name="response">
		/// The response from the POS (i.e. yes or no).
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void AttendantConfirmationRequest(IfcConfirmationDescriptor confirmationDescriptor, string handlingPolicy, out IfcAuthenticationData authenticationData, out string response, out IfcResult result)
		{
			AttendantConfirmationRequestMethod call = new AttendantConfirmationRequestMethod();
			call.ConfirmationDescriptor = confirmationDescriptor;
			call.HandlingPolicy = handlingPolicy;
			RunMethod(call);
			authenticationData = ((IfcAttendantConfirmationRequestReturn)call.Returned).AuthenticationData;
			response = ((IfcAttendantConfirmationRequestReturn)call.Returned).Response;
			result = ((IfcAttendantConfirmationRequestReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method attendantInputRequest.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="inputDescriptor">
		/// Details about the data that is requested.
		/// </param>
		/// <param name="handlingPolicy">
		/// Such as secure handling.
		/// </param>
		/// <param name="authenticationData">
		/// Optionally requested component authentication data.
		/// </param>
		/// <param name="response">
		/// The requested data.
		/// </param>
		/// <param name="msrData">
		/// The retrieved data if the device type is an input_device category.
		/// </param>
		/// <param name="entryMethod">
		/// The entry method might be e.g. "barcodeScan" or "magneticStripRead".
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void AttendantInputRequest(IfcInputDescriptor inputDescriptor, string handlingPolicy, out IfcAuthenticationData authenticationData, out string response, out IfcMsrData msrData, out string entryMethod, out IfcResult result)
		{
			AttendantInputRequestMethod call = new AttendantInputRequestMethod();
			call.InputDescriptor = inputDescriptor;
			call.HandlingPolicy = handlingPolicy;
			RunMethod(call);
			authenticationData = ((IfcAttendantInputRequestReturn)call.Returned).AuthenticationData;
			response = ((IfcAttendantInputRequestReturn)call.Returned).Response;
			msrData = ((IfcAttendantInputRequestReturn)call.Returned).MsrData;
			entryMethod = ((IfcAttendantInputRequestReturn)call.Returned).EntryMethod;
			result = ((IfcAttendantInputRequestReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method customerStatusText.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="message">
		/// Message display instructions.
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void CustomerStatusText(IfcMessage message, out IfcResult result)
		{
			CustomerStatusTextMethod call = new CustomerStatusTextMethod();
			call.Message = message;
			RunMethod(call);
			result = ((IfcCustomerStatusTextReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method customerConfirmationRequest.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="confirmationDescriptor">
		/// Detailed information about the confirmation request.
		/// </param>
		/// <param name="authenticationData">
		/// Optional
		/// </param>
		/// <param name="response">
		/// The response from the POS (i.e. yes or no).
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void CustomerConfirmationRequest(IfcConfirmationDescriptor confirmationDescriptor, out IfcAuthenticationData authenticationData, out string response, out IfcResult result)
		{
			CustomerConfirmationRequestMethod call = new CustomerConfirmationRequestMethod();
			call.ConfirmationDescriptor = confirmationDescriptor;
			RunMethod(call);
			authenticationData = ((IfcCustomerConfirmationRequestReturn)call.Returned).AuthenticationData;
			response = ((IfcCustomerConfirmationRequestReturn)call.Returned).Response;
			result = ((IfcCustomerConfirmationRequestReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method customerInputRequest.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="inputDescriptor">
		/// Details about the data that is requested.
		/// </param>
		/// <param name="authenticationData">
		/// Optionally requested component authentication data.
		/// </param>
		/// <param name="response">
		/// The requested data.
		/// </param>
		/// <param name="msrData">
		/// The retrieved data if the device type is an input_device category.
		/// </param>
		/// <param name="entryMethod">
		/// The entry method might be e.g. "barcodeScan" or "magneticStripRead".
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void CustomerInputRequest(IfcInputDescriptor inputDescriptor, out IfcAuthenticationData authenticationData, out string response, out IfcMsrData msrData, out string entryMethod, out IfcResult result)
		{
			CustomerInputRequestMethod call = new CustomerInputRequestMethod();
			call.InputDescriptor = inputDescriptor;
			RunMethod(call);
			authenticationData = ((IfcCustomerInputRequestReturn)call.Returned).AuthenticationData;
			response = ((IfcCustomerInputRequestReturn)call.Returned).Response;
			msrData = ((IfcCustomerInputRequestReturn)call.Returned).MsrData;
			entryMethod = ((IfcCustomerInputRequestReturn)call.Returned).EntryMethod;
			result = ((IfcCustomerInputRequestReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method nbAttendantConfirmationRequest.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="nbAttConfDescriptor">
		/// Detailed information about the confirmation request.
		/// </param>
		/// <param name="handlingPolicy">
		/// Instructions about how the confirmation request should be handled.
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void NbAttendantConfirmationRequest(IfcNbAttConfDescriptor nbAttConfDescriptor, string handlingPolicy, out IfcResult result)
		{
			NbAttendantConfirmationRequestMethod call = new NbAttendantConfirmationRequestMethod();
			call.NbAttConfDescriptor = nbAttConfDescriptor;
			call.HandlingPolicy = handlingPolicy;
			RunMethod(call);
			result = ((IfcNbAttendantConfirmationRequestReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method deviceStatusChange.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="device">
		/// The name of the device that has changed its status.
		/// </param>
		/// <param name="property">
		/// The name of the device property that has changed its status.
		/// </param>
		/// <param name="value">
		/// The value of the device property that has changed.
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void DeviceStatusChange(string device, string property, string value, out IfcResult result)
		{
			DeviceStatusChangeMethod call = new DeviceStatusChangeMethod();
			call.Device = device;
			call.Property = property;
			call.Value = value;
			RunMethod(call);
			result = ((IfcDeviceStatusChangeReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method posStatusChange.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="reason">
		/// The reason for the change of the POSAdapter status.
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void PosStatusChange(IfcMessage reason, out IfcResult result)
		{
			PosStatusChangeMethod call = new PosStatusChangeMethod();
			call.Reason = reason;
			RunMethod(call);
			result = ((IfcPosStatusChangeReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method activate.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="action">
		/// The name of the action to be performed.
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void Activate(string action, out IfcResult result)
		{
			ActivateMethod call = new ActivateMethod();
			call.Action = action;
			RunMethod(call);
			result = ((IfcActivateReturn)call.Returned).Result;
		}

		/// <summary>
		/// Implementation of inherited (from its implemented IIfcGroup) interface for method getDeviceStatusList.
		/// Nothing more to implement, because IIfcGroup does not define any Java behaviour
		/// (is just a appendix for group-categorizing methods).
		/// </summary>
		/// <param name="deviceStatusList">
		/// A list of IfcDeviceStatus objects.
		/// </param>
		/// <param name="result">
		/// Result of operation, method state
		/// </param>
		public void GetDeviceStatusList(out IList deviceStatusList, out IfcResult result)
		{
			GetDeviceStatusListMethod call = new GetDeviceStatusListMethod();
			RunMethod(call);
			deviceStatusList = ((IfcGetDeviceStatusListReturn)call.Returned).DeviceStatusList;
			result = ((IfcGetDeviceStatusListReturn)call.Returned).Result;
		}

	}
}

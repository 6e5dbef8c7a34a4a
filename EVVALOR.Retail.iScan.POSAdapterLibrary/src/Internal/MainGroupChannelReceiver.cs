/*
 * Turns named remote calls arriving on a channel into calls on one IIfcMainGroup object, then
 * writes that object's answer back on the same channel. PerformMethodNamed overrides the
 * ChannelReceiver hook and matches the incoming name against a fixed set of strings. Each match
 * runs the same steps: a new method object reads the call's parameters from DataIn, the values go
 * to the matching IIfcMainGroup member, its out values are copied into a return object, and that
 * object is written to DataOut. The only state kept in this class is the group reference given to
 * the constructor; the streams come from the base class. SendIfcVersionString writes a fixed
 * version text and flushes, apart from the call handling, and any name not listed raises
 * ProtocolException.
 */
using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Results;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Methods;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Internal
{
	/// <summary>
	/// Give IfcMainGroup-objects access to the ChannelReceiver-infrastructure.
	/// </summary>
	public class MainGroupChannelReceiver : ChannelReceiver
	{
		/// <summary>
		/// Receiver of every call dispatched below. It is set once in the constructor and not
		/// reassigned anywhere in this class, so all calls handled by one receiver reach the same
		/// group object.
		/// </summary>
		private IIfcMainGroup ifcMainGroup;
		/// <summary>
		/// The channel manager, host name and port number go unchanged to the ChannelReceiver base;
		/// this class keeps only the group object.
		/// </summary>
		public MainGroupChannelReceiver(IIfcMainGroup ifcMainGroup, ChannelManager channelManager, string hostName, int portNr) 
			: base(channelManager, hostName, portNr)
		{
			this.ifcMainGroup = ifcMainGroup;
		}
		/// <summary>
		/// Writes the version text "2.0" to DataOut with WriteUTF and then flushes. It reads
		/// nothing from DataIn and does not use ifcMainGroup, so its output does not depend on any
		/// call handled by PerformMethodNamed.
		/// </summary>
		public void SendIfcVersionString()
		{
			DataOut.WriteUTF("2.0");
			// Flush asks the output stream to pass on bytes it may still hold, so the version text
			// is sent now rather than waiting behind later writes.
			DataOut.Flush();
		}
		/// <summary>
		/// Handles one incoming call whose name has already been read. Every case follows the same
		/// order: build the method object, read its parameters from DataIn, call ifcMainGroup, pack
		/// the out values, attach them as Returned, write the return to DataOut. No try/catch
		/// surrounds these steps, so if reading, the group call or writing throws, the exception
		/// leaves this method and the later steps of that case do not run.
		/// </summary>
		protected override void PerformMethodNamed(string aMethodName) 
		{
				// A C# switch on a string compares exactly and case-sensitively, so "SignOn" or
				// "signon " does not match "signOn" and ends in the default branch; a null name
				// matches no case and also goes to default.
				switch (aMethodName) 
			{
					// The braces around each case give it its own scope, which is why every case
					// can declare its own method, result and other locals under the same names.
					// This case forwards authentication data, name, password and training mode,
					// and answers with POS status, result and failure reason.
					case "signOn" :
					{
						SignOnMethod method = new SignOnMethod();
						// Parameters are read from DataIn before the group call, so the values
						// passed on are the ones that arrived with this request.
						method.ReadParametersFrom(DataIn);
						
						// These locals need no initial value: C# requires the called method to
						// assign every out parameter before it returns normally, so all three are
						// set by the time they are copied into the return object.
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						// Arguments are passed in the order of the IIfcMainGroup signature; when
						// adding a case, the out arguments must follow that member's own order,
						// which differs between members.
						ifcMainGroup.SignOn(
							method.AuthenticationData,
							method.Name,
							method.Password,
							method.TrainingMode,
							out posStatus,
							out result,
							out failureReason);
						
						// The return object carries exactly the three out values of SignOn; fields
						// are copied one by one, so a new out value on the group member needs a
						// matching assignment here.
						IfcSignOnReturn methodReturn = new IfcSignOnReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						// The return is attached to the method object before WriteReturnTo, the
						// step that puts the answer on DataOut.
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						// C# does not allow one case to fall through into the next, so each case
						// ends in break after its reply is written.
						break;
					}
					
					// Takes only the authentication data as input and replies with the same three
					// values as signOn: POS status, result and failure reason.
					case "signOff" :
					{
						SignOffMethod method = new SignOffMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.SignOff(
							method.AuthenticationData,
							out posStatus,
							out result,
							out failureReason);
						
						IfcSignOffReturn methodReturn = new IfcSignOffReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Besides authentication data, passes LanguageId and SalesReturn read from the
					// request; the reply has the usual status, result and failure reason.
					case "startTransaction" :
					{
						StartTransactionMethod method = new StartTransactionMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.StartTransaction(
							method.AuthenticationData,
							method.LanguageId,
							method.SalesReturn,
							out posStatus,
							out result,
							out failureReason);
						
						IfcStartTransactionReturn methodReturn = new IfcStartTransactionReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Unlike the status-returning cases, the reply holds item details, result,
					// failure reason and a PosStatusChanged flag, with no full IfcPOSStatus
					// object.
					case "getItemDetails" :
					{
						GetItemDetailsMethod method = new GetItemDetailsMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcItemDetails itemDetails;
						IfcResult result;
						IfcMessage failureReason;
						// Declared last and also passed last, matching the GetItemDetails
						// signature, where the flag follows the failure reason.
						bool posStatusChanged;
						
						ifcMainGroup.GetItemDetails(
							method.AuthenticationData,
							method.Info,
							out itemDetails,
							out result,
							out failureReason,
							out posStatusChanged);
						
						IfcGetItemDetailsReturn methodReturn = new IfcGetItemDetailsReturn();
						methodReturn.ItemDetails = itemDetails;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						methodReturn.PosStatusChanged = posStatusChanged;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards a single Info object read from the request and replies with POS
					// status, result and failure reason.
					case "addItem" :
					{
						AddItemMethod method = new AddItemMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.AddItem(
							method.AuthenticationData,
							method.Info,
							out posStatus,
							out result,
							out failureReason);
						
						IfcAddItemReturn methodReturn = new IfcAddItemReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Same reply shape as addItem, but the parameter forwarded is the Infos
					// collection from the request rather than a single Info.
					case "addItemList" :
					{
						AddItemListMethod method = new AddItemListMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.AddItemList(
							method.AuthenticationData,
							method.Infos,
							out posStatus,
							out result,
							out failureReason);
						
						IfcAddItemListReturn methodReturn = new IfcAddItemListReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards an item code together with its code type and replies with a
					// descriptor list, result, failure reason and the PosStatusChanged flag.
					case "getCrateInfo" :
					{
						GetCrateInfoMethod method = new GetCrateInfoMethod();
						method.ReadParametersFrom(DataIn);
						
						// A non-generic IList, so the compiler does not check its element type;
						// whatever list, empty list or null the group call yields is stored into
						// the return unchanged.
						System.Collections.IList crateDescriptors;
						IfcResult result;
						IfcMessage failureReason;
						bool posStatusChanged;
						
						ifcMainGroup.GetCrateInfo(
							method.AuthenticationData,
							method.ItemCode,
							method.CodeType,
							out crateDescriptors,
							out result,
							out failureReason,
							out posStatusChanged);
						
						IfcGetCrateInfoReturn methodReturn = new IfcGetCrateInfoReturn();
						methodReturn.CrateDescriptors = crateDescriptors;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						methodReturn.PosStatusChanged = posStatusChanged;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// The reply carries the computed final price as a 64-bit integer next to
					// result, the PosStatusChanged flag and the failure reason.
					case "computePrice" :
					{
						ComputePriceMethod method = new ComputePriceMethod();
						method.ReadParametersFrom(DataIn);
						
						// Int64 holds values from about -9.2e18 to 9.2e18, the range the price can
						// take when copied into the reply.
						Int64 finalPrice;
						IfcResult result;
						bool posStatusChanged;
						IfcMessage failureReason;
						
						// The out order here is price, result, flag, failure reason, which differs
						// from getItemDetails, where the failure reason comes before the flag.
						ifcMainGroup.ComputePrice(
							method.AuthenticationData,
							method.Info,
							out finalPrice,
							out result,
							out posStatusChanged,
							out failureReason);
						
						IfcComputePriceReturn methodReturn = new IfcComputePriceReturn();
						methodReturn.FinalPrice = finalPrice;
						methodReturn.Result = result;
						methodReturn.PosStatusChanged = posStatusChanged;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Replies with a weighed item object as well as POS status, result and failure
					// reason, all taken from one WeighItem call.
					case "weighItem" :
					{
						WeighItemMethod method = new WeighItemMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcWeighedItem weighedItem;
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.WeighItem(
							method.AuthenticationData,
							method.Info,
							out weighedItem,
							out posStatus,
							out result,
							out failureReason);
						
						IfcWeighItemReturn methodReturn = new IfcWeighItemReturn();
						methodReturn.WeighedItem = weighedItem;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards authentication data and Info; the reply has the same three fields
					// as addItem.
					case "addItemByDepartment" :
					{
						AddItemByDepartmentMethod method = new AddItemByDepartmentMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.AddItemByDepartment(
							method.AuthenticationData,
							method.Info,
							out posStatus,
							out result,
							out failureReason);
						
						IfcAddItemByDepartmentReturn methodReturn = new IfcAddItemByDepartmentReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Same input and reply shape as addItemByDepartment, sent to the PriceChange
					// member instead.
					case "priceChange" :
					{
						PriceChangeMethod method = new PriceChangeMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.PriceChange(
							method.AuthenticationData,
							method.Info,
							out posStatus,
							out result,
							out failureReason);
						
						IfcPriceChangeReturn methodReturn = new IfcPriceChangeReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// This case reports errors as IfcErrorDetails instead of an IfcMessage failure
					// reason, and returns a descriptor list, a provider description string and the
					// PosStatusChanged flag rather than a full status.
					case "getEtopupDetails" :
					{
						GetEtopupDetailsMethod method = new GetEtopupDetailsMethod();
						method.ReadParametersFrom(DataIn);
						
						// Also a non-generic IList, passed into the return without any check of
						// its contents or count.
						System.Collections.IList etopupDescriptors;
						string providerDescription;
						IfcResult result;
						IfcErrorDetails errorDetails;
						bool posStatusChanged;
						
						ifcMainGroup.GetEtopupDetails(
							method.AuthenticationData,
							method.Info,
							out etopupDescriptors,
							out providerDescription,
							out result,
							out errorDetails,
							out posStatusChanged);
						
						IfcGetEtopupDetailsReturn methodReturn = new IfcGetEtopupDetailsReturn();
						methodReturn.EtopupDescriptors = etopupDescriptors;
						methodReturn.ProviderDescription = providerDescription;
						methodReturn.Result = result;
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatusChanged = posStatusChanged;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards both Info and EtopupId; the reply is POS status, result and
					// IfcErrorDetails, with no IfcMessage.
					case "addEtopup" :
					{
						AddEtopupMethod method = new AddEtopupMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcErrorDetails errorDetails;
						
						ifcMainGroup.AddEtopup(
							method.AuthenticationData,
							method.Info,
							method.EtopupId,
							out posStatus,
							out result,
							out errorDetails);
						
						IfcAddEtopupReturn methodReturn = new IfcAddEtopupReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.ErrorDetails = errorDetails;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// The only input beyond authentication is the EntryId; the reply is POS
					// status, result and failure reason.
					case "voidEntry" :
					{
						VoidEntryMethod method = new VoidEntryMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.VoidEntry(
							method.AuthenticationData,
							method.EntryId,
							out posStatus,
							out result,
							out failureReason);
						
						IfcVoidEntryReturn methodReturn = new IfcVoidEntryReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards Info and replies with POS status, result and failure reason;
					// addBlanketDiscount below has the identical shape.
					case "addParticularDiscount" :
					{
						AddParticularDiscountMethod method = new AddParticularDiscountMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.AddParticularDiscount(
							method.AuthenticationData,
							method.Info,
							out posStatus,
							out result,
							out failureReason);
						
						IfcAddParticularDiscountReturn methodReturn = new IfcAddParticularDiscountReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Same shape as addParticularDiscount, routed to AddBlanketDiscount.
					case "addBlanketDiscount" :
					{
						AddBlanketDiscountMethod method = new AddBlanketDiscountMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.AddBlanketDiscount(
							method.AuthenticationData,
							method.Info,
							out posStatus,
							out result,
							out failureReason);
						
						IfcAddBlanketDiscountReturn methodReturn = new IfcAddBlanketDiscountReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards the Reason read from the request; the group object's answer comes
					// back as status, result and failure reason.
					case "voidTransaction" :
					{
						VoidTransactionMethod method = new VoidTransactionMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.VoidTransaction(
							method.AuthenticationData,
							method.Reason,
							out posStatus,
							out result,
							out failureReason);
						
						IfcVoidTransactionReturn methodReturn = new IfcVoidTransactionReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Needs only authentication data; the reply shape matches signOff.
					case "preparePayment" :
					{
						PreparePaymentMethod method = new PreparePaymentMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.PreparePayment(
							method.AuthenticationData,
							out posStatus,
							out result,
							out failureReason);
						
						IfcPreparePaymentReturn methodReturn = new IfcPreparePaymentReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Same input and reply as preparePayment, routed to UnpreparePayment.
					case "unpreparePayment" :
					{
						UnpreparePaymentMethod method = new UnpreparePaymentMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.UnpreparePayment(
							method.AuthenticationData,
							out posStatus,
							out result,
							out failureReason);
						
						IfcUnpreparePaymentReturn methodReturn = new IfcUnpreparePaymentReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards Info and replies with POS status, result and failure reason.
					case "addTender" :
					{
						AddTenderMethod method = new AddTenderMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.AddTender(
							method.AuthenticationData,
							method.Info,
							out posStatus,
							out result,
							out failureReason);
						
						IfcAddTenderReturn methodReturn = new IfcAddTenderReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards TenderType and Amount. The error comes back as IfcErrorDetails and
					// is the first out argument, followed by POS status and result; there is no
					// failure-reason message here.
					case "performPayment" :
					{
						PerformPaymentMethod method = new PerformPaymentMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.PerformPayment(
							method.AuthenticationData,
							method.TenderType,
							method.Amount,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcPerformPaymentReturn methodReturn = new IfcPerformPaymentReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Same out order as performPayment: error details, POS status, result, with
					// Info as the only request value forwarded.
					case "processCustomerCard" :
					{
						ProcessCustomerCardMethod method = new ProcessCustomerCardMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.ProcessCustomerCard(
							method.AuthenticationData,
							method.Info,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcProcessCustomerCardReturn methodReturn = new IfcProcessCustomerCardReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Combines the inputs of processCustomerCard and performPayment: Info,
					// TenderType and Amount, in that order, with the same three outputs.
					case "payWithCard" :
					{
						PayWithCardMethod method = new PayWithCardMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.PayWithCard(
							method.AuthenticationData,
							method.Info,
							method.TenderType,
							method.Amount,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcPayWithCardReturn methodReturn = new IfcPayWithCardReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards CustomerCardType and replies with error details, POS status and
					// result.
					case "performCustomerCard" :
					{
						PerformCustomerCardMethod method = new PerformCustomerCardMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.PerformCustomerCard(
							method.AuthenticationData,
							method.CustomerCardType,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcPerformCustomerCardReturn methodReturn = new IfcPerformCustomerCardReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Takes only authentication data; reply is POS status, result and failure
					// reason.
					case "addSubtotal" :
					{
						AddSubtotalMethod method = new AddSubtotalMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.AddSubtotal(
							method.AuthenticationData,
							out posStatus,
							out result,
							out failureReason);
						
						IfcAddSubtotalReturn methodReturn = new IfcAddSubtotalReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Takes only authentication data but reports errors as IfcErrorDetails, in the
					// order error details, POS status, result.
					case "unregisterCustomer" :
					{
						UnregisterCustomerMethod method = new UnregisterCustomerMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.UnregisterCustomer(
							method.AuthenticationData,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcUnregisterCustomerReturn methodReturn = new IfcUnregisterCustomerReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Replies with only POS status and result: no failure reason and no error
					// details are filled in.
					case "checkError" :
					{
						CheckErrorMethod method = new CheckErrorMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.CheckError(
							method.AuthenticationData,
							out posStatus,
							out result);
						
						IfcCheckErrorReturn methodReturn = new IfcCheckErrorReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards a coupon id and its entry method; addCoupon below takes an Info
					// object instead. Both reply with error details, POS status and result.
					case "addSimpleCoupon" :
					{
						AddSimpleCouponMethod method = new AddSimpleCouponMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.AddSimpleCoupon(
							method.AuthenticationData,
							method.CouponId,
							method.EntryMethod,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcAddSimpleCouponReturn methodReturn = new IfcAddSimpleCouponReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Same outputs as addSimpleCoupon, with the Info object as the single request
					// value.
					case "addCoupon" :
					{
						AddCouponMethod method = new AddCouponMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.AddCoupon(
							method.AuthenticationData,
							method.Info,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcAddCouponReturn methodReturn = new IfcAddCouponReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Mirrors addSimpleCoupon with VoucherId in place of the coupon id, plus the
					// same EntryMethod input.
					case "addSimpleVoucher" :
					{
						AddSimpleVoucherMethod method = new AddSimpleVoucherMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.AddSimpleVoucher(
							method.AuthenticationData,
							method.VoucherId,
							method.EntryMethod,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcAddSimpleVoucherReturn methodReturn = new IfcAddSimpleVoucherReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Mirrors addCoupon, forwarding Info to AddVoucher.
					case "addVoucher" :
					{
						AddVoucherMethod method = new AddVoucherMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.AddVoucher(
							method.AuthenticationData,
							method.Info,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcAddVoucherReturn methodReturn = new IfcAddVoucherReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Mirrors addSimpleCoupon with RefundId and EntryMethod.
					case "addSimpleRefund" :
					{
						AddSimpleRefundMethod method = new AddSimpleRefundMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.AddSimpleRefund(
							method.AuthenticationData,
							method.RefundId,
							method.EntryMethod,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcAddSimpleRefundReturn methodReturn = new IfcAddSimpleRefundReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Mirrors addCoupon, forwarding Info to AddRefund.
					case "addRefund" :
					{
						AddRefundMethod method = new AddRefundMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.AddRefund(
							method.AuthenticationData,
							method.Info,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcAddRefundReturn methodReturn = new IfcAddRefundReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards ConfirmedCustomerAge as read from the request, without checking it
					// here; the reply is POS status, result and failure reason.
					case "storeTransaction" :
					{
						StoreTransactionMethod method = new StoreTransactionMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.StoreTransaction(
							method.AuthenticationData,
							method.ConfirmedCustomerAge,
							out posStatus,
							out result,
							out failureReason);
						
						IfcStoreTransactionReturn methodReturn = new IfcStoreTransactionReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards Info and replies with error details, POS status and result.
					case "recallTransaction" :
					{
						RecallTransactionMethod method = new RecallTransactionMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcErrorDetails errorDetails;
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.RecallTransaction(
							method.AuthenticationData,
							method.Info,
							out errorDetails,
							out posStatus,
							out result);
						
						IfcRecallTransactionReturn methodReturn = new IfcRecallTransactionReturn();
						methodReturn.ErrorDetails = errorDetails;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// The reply includes an int receipt count as well as POS status, result and
					// failure reason.
					case "transactionFinished" :
					{
						TransactionFinishedMethod method = new TransactionFinishedMethod();
						method.ReadParametersFrom(DataIn);
						
						// An int holds values up to 2147483647; whatever count the group call sets
						// is copied into the reply unchanged.
						int numberOfReceipts;
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.TransactionFinished(
							method.AuthenticationData,
							out numberOfReceipts,
							out posStatus,
							out result,
							out failureReason);
						
						IfcTransactionFinishedReturn methodReturn = new IfcTransactionFinishedReturn();
						methodReturn.NumberOfReceipts = numberOfReceipts;
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Replies with a global properties object, result and failure reason; no POS
					// status is part of this reply.
					case "getGlobalProperties" :
					{
						GetGlobalPropertiesMethod method = new GetGlobalPropertiesMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcGlobalProperties globalProperties;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.GetGlobalProperties(
							method.AuthenticationData,
							out globalProperties,
							out result,
							out failureReason);
						
						IfcGetGlobalPropertiesReturn methodReturn = new IfcGetGlobalPropertiesReturn();
						methodReturn.GlobalProperties = globalProperties;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards two collections, PickupInfos and NewBalanceInfos, in that order;
					// loan below has the same shape with LoanInfos first.
					case "pickup" :
					{
						PickupMethod method = new PickupMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.Pickup(
							method.AuthenticationData,
							method.PickupInfos,
							method.NewBalanceInfos,
							out posStatus,
							out result,
							out failureReason);
						
						IfcPickupReturn methodReturn = new IfcPickupReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Same reply as pickup; the first forwarded collection is LoanInfos.
					case "loan" :
					{
						LoanMethod method = new LoanMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.Loan(
							method.AuthenticationData,
							method.LoanInfos,
							method.NewBalanceInfos,
							out posStatus,
							out result,
							out failureReason);
						
						IfcLoanReturn methodReturn = new IfcLoanReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Takes only authentication data and replies with POS status, result and
					// failure reason.
					case "tillReport" :
					{
						TillReportMethod method = new TillReportMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.TillReport(
							method.AuthenticationData,
							out posStatus,
							out result,
							out failureReason);
						
						IfcTillReportReturn methodReturn = new IfcTillReportReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards BalanceInfos and replies with POS status, result and failure
					// reason.
					case "currentBalance" :
					{
						CurrentBalanceMethod method = new CurrentBalanceMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.CurrentBalance(
							method.AuthenticationData,
							method.BalanceInfos,
							out posStatus,
							out result,
							out failureReason);
						
						IfcCurrentBalanceReturn methodReturn = new IfcCurrentBalanceReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Like checkError, the reply carries only POS status and result.
					case "getStatus" :
					{
						GetStatusMethod method = new GetStatusMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						
						ifcMainGroup.GetStatus(
							method.AuthenticationData,
							out posStatus,
							out result);
						
						IfcGetStatusReturn methodReturn = new IfcGetStatusReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards a document id and its Lines; the reply has result and failure
					// reason only, with no POS status.
					case "print" :
					{
						PrintMethod method = new PrintMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.Print(
							method.AuthenticationData,
							method.DocumentId,
							method.Lines,
							out result,
							out failureReason);
						
						IfcPrintReturn methodReturn = new IfcPrintReturn();
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Takes only authentication data; reply is POS status, result and failure
					// reason.
					case "directMode" :
					{
						DirectModeMethod method = new DirectModeMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.DirectMode(
							method.AuthenticationData,
							out posStatus,
							out result,
							out failureReason);
						
						IfcDirectModeReturn methodReturn = new IfcDirectModeReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards the Function value read from the request, with the usual status,
					// result and failure reason in the reply.
					case "special" :
					{
						SpecialMethod method = new SpecialMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.Special(
							method.AuthenticationData,
							method.Function,
							out posStatus,
							out result,
							out failureReason);
						
						IfcSpecialReturn methodReturn = new IfcSpecialReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards Id and Description, in that order, and replies with POS status,
					// result and failure reason.
					case "handleAnomaly" :
					{
						HandleAnomalyMethod method = new HandleAnomalyMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcPOSStatus posStatus;
						IfcResult result;
						IfcMessage failureReason;
						
						ifcMainGroup.HandleAnomaly(
							method.AuthenticationData,
							method.Id,
							method.Description,
							out posStatus,
							out result,
							out failureReason);
						
						IfcHandleAnomalyReturn methodReturn = new IfcHandleAnomalyReturn();
						methodReturn.PosStatus = posStatus;
						methodReturn.Result = result;
						methodReturn.FailureReason = failureReason;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards Infos and gets back a result only, so the reply has a single field.
					case "journalData" :
					{
						JournalDataMethod method = new JournalDataMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcResult result;
						
						ifcMainGroup.JournalData(
							method.AuthenticationData,
							method.Infos,
							out result);
						
						IfcJournalDataReturn methodReturn = new IfcJournalDataReturn();
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
					// Forwards the Reason and replies with a result only. Nothing in this case
					// closes the channel; it writes its reply like every other case.
					case "disconnect" :
					{
						DisconnectMethod method = new DisconnectMethod();
						method.ReadParametersFrom(DataIn);
						
						IfcResult result;
						
						ifcMainGroup.Disconnect(
							method.AuthenticationData,
							method.Reason,
							out result);
						
						IfcDisconnectReturn methodReturn = new IfcDisconnectReturn();
						methodReturn.Result = result;
						method.Returned = methodReturn;
						
						method.WriteReturnTo(DataOut);
						break;
					}
					
				default:
					// For a null name the concatenation treats null as empty, giving the message
					// "Received unknown method name ''". For "SignOn" it reads "Received unknown
					// method name 'SignOn'". No parameters are read and nothing is written to
					// DataOut before the throw.
					throw new ProtocolException("Received unknown method name '" + aMethodName + "'");
			}
		}
	}
}

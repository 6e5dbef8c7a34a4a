using System;
using System.Collections;
using System.Reflection;

using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;
using EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects;


namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts
{
	/// <summary>
	/// Abstract base implementation of the IFC object.
	/// 
	/// Handles basic IFC object protocol i/o.
	/// 
	/// Error handling for this object:
	/// 
	/// No checks are made for correct values.  Legal values are up to the application to enforce.
	/// Unknown class ids on the wire cause a ProtocolException to be raised.
	/// </summary>
	public abstract class IfcAbstractObject: IfcObject
	{		
		private String classId;

		/// <summary>
		/// Holds the mapping from class id's to constructors for those classes.
		/// </summary>
		private static Hashtable classIdMap;


		/// <summary>
		/// Populate the class Id to Constructor map.
		/// </summary>
		static IfcAbstractObject()
		{
			classIdMap = new Hashtable();

			// Add new types here as necessary....
			Type[] typesToAdd = {
									typeof(IfcAuthenticationData),
									typeof(IfcBlanketDiscountInfo),
									typeof(IfcCardInfo),
									typeof(IfcCashBalanceInfo),
									typeof(IfcComputePriceInfo),
									typeof(IfcConfirmationDescriptor),
									typeof(IfcConfirmationOption),
									typeof(IfcCouponInfo),
									typeof(IfcCrateDescriptor),
									typeof(IfcCustomer),
									typeof(IfcDataInputOrConfirmation),
									typeof(IfcDataInputOrConfirmationResponse),
									typeof(IfcDepartmentDescriptor),
									typeof(IfcDepartmentInfo),
									typeof(IfcDeviceStatus),
									typeof(IfcErrorDetails),
									typeof(IfcEtopupDescriptor),
									typeof(IfcGlobalProperties),
									typeof(IfcInputDescriptor),
									typeof(IfcItemDetails),
									typeof(IfcItemDetailsInfo),
									typeof(IfcItemEntry),
									typeof(IfcItemInfo),
									typeof(IfcItemSalesProhibitionPeriodRule),
									typeof(IfcJournalInfo),
									typeof(IfcLicenseSalesRestriction),
									typeof(IfcLine),
									typeof(IfcLineFragment),
									typeof(IfcMessage),
									typeof(IfcMsrData),
									typeof(IfcNbAttConfDescriptor),
									typeof(IfcParticularDiscountInfo),
									typeof(IfcPickupLoanInfo),
									typeof(IfcPOSStatus),
									typeof(IfcPriceChangeInfo),
									typeof(IfcPriceReduction),
									typeof(IfcPriceReductionEntry),
									typeof(IfcProperty),
									typeof(IfcRefundInfo),
									typeof(IfcResult),
									typeof(IfcSubtotalEntry),
									typeof(IfcTaxEntry),
									typeof(IfcTenderDenomination),
									typeof(IfcTenderDescriptor),
									typeof(IfcTenderEntry),
									typeof(IfcTenderInfo),
									typeof(IfcTextEntry),
									typeof(IfcTotalOverride),
									typeof(IfcTransaction),
									typeof(IfcTransactionInfo),
									typeof(IfcVoucherInfo),
									typeof(IfcWeighedItem),
									typeof(IfcWeighItemInfo),
								};

			foreach (Type t in typesToAdd)
			{
				classIdMap.Add(ClassIdForClass(t), t.GetConstructor(Type.EmptyTypes));
			}

		}

		
		/// <summary>
		/// Constructor.  
		/// </summary>
		protected IfcAbstractObject()
		{
			classId = ClassIdForClass(this.GetType());
		}

		
		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		/// <returns></returns>
		public abstract IfcObject Clone();

		
		/// <summary>
		/// Prepares and appends object to data output stream.
		/// </summary>
		/// <param name="output"></param>
		public void AppendTo(DataOutput output)
		{
			output.WriteBoolean(false);   // not null ...
			output.WriteUTF(classId);
			AppendPropertiesTo(output);	
		}

		
		/// <summary>
		/// Create the class id for the type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		static private string ClassIdForClass(Type type)
		{
			return type.Name;
		}
		
		/// <summary>
		/// Public method exposed for derived types to add themselves to the
		/// stream.  Because derived types inherit, the implementation of
		/// AppendTo is Template Method, supplied by the base type.  The purpose
		/// of this method is to supply the needed baseclass hook.
		/// </summary>
		/// <param name="output"></param>
		protected virtual void AppendPropertiesTo(DataOutput output)
		{
		}
		

		/// <summary>
		/// Provides support for appending nullable strings.
		/// </summary>
		/// <param name="str"></param>
		/// <param name="output"></param>
		static public void AppendStringTo(String str, DataOutput output)
		{
			bool isNull = str == null;
			output.WriteBoolean(isNull);
			if (!isNull)
			{
				output.WriteUTF(str);
			}
		}
		
		/// <summary>
		/// Supplies support for appending booleans.
		/// </summary>
		/// <param name="b"></param>
		/// <param name="output"></param>
		static public void AppendBoolTo(bool b, DataOutput output)
		{
			output.WriteBoolean(b);
		}
		
		/// <summary>
		/// Supplies support for appending 32 bit signed ints.
		/// </summary>
		/// <param name="i"></param>
		/// <param name="output"></param>
		static public void AppendIntTo(Int32 i, DataOutput output)
		{
			output.WriteInt(i);
		}
		
		/// <summary>
		/// Supplies support for appending 64 bit signed ints.
		/// </summary>
		/// <param name="l"></param>
		/// <param name="output"></param>
		static public void AppendLongTo(Int64 l, DataOutput output)
		{
			output.WriteLong(l);
		}
		
		/// <summary>
		/// Supplies support for appending 64 bit floats.
		/// </summary>
		/// <param name="d"></param>
		/// <param name="output"></param>
		static public void AppendDoubleTo(Double d, DataOutput output)
		{
			output.WriteDouble(d);
		}

		/// <summary>
		/// Supplies support for appending IfcObject objects.
		/// </summary>
		/// <param name="o"></param>
		/// <param name="output"></param>
		static public void AppendIfcObjectTo(IfcObject o, DataOutput output)
		{
			if (o != null)
			{
				o.AppendTo(output);
			}
			else
			{
				output.WriteBoolean(true);  // null.
			}
		}
		
		/// <summary>
		/// Supplies support for appending collections of strings.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="output"></param>
		static public void AppendStringCollectionTo(ICollection c, DataOutput output)
		{
			bool isNull = c == null;
			output.WriteBoolean(isNull);
			if (!isNull)
			{
				output.WriteInt(c.Count);
				foreach (String str in c)
				{
					AppendStringTo(str, output);
				}
			}
		}

		/// <summary>
		/// Supplies support for appending int collections.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="output"></param>
		static public void  AppendIntCollectionTo(ICollection c, DataOutput output)
		{
			bool isNull = c == null;
			output.WriteBoolean(isNull);
			if (!isNull)
			{
				output.WriteInt(c.Count);
				foreach (Int32 val in c)
				{
					AppendIntTo(val, output);
				}
			}

		}
		
		/// <summary>
		/// Supplies support for appending an ICollection of IfcObject objects to the stream.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="output"></param>
		static public void AppendIfcObjectCollectionTo(ICollection c, DataOutput output)
		{
			bool isNull = c == null;
			output.WriteBoolean(isNull);
			if (!isNull)
			{
				output.WriteInt(c.Count);
				foreach (IfcObject o in c)
				{
					o.AppendTo(output);		// nulls are not permitted here.
				}
			}
		}


		/// <summary>
		/// Initializes the object from the wire.
		/// </summary>
		/// <param name="input"></param>
		public void InitFrom(DataInput input)
		{
			InitPropertiesFrom(input);
		}		
		
		/// <summary>
		/// Initializes the derived object from the wire.
		/// </summary>
		/// <param name="input"></param>
		protected virtual void InitPropertiesFrom(DataInput input)
		{		
		}
				
		/// <summary>
		/// Reads a nullable string from the wire.  If null
		/// then subsequent readUTF() is skipped.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		static public String ReadStringFrom(DataInput input)
		{
			bool bIsNull = input.ReadBoolean();
			if (bIsNull)
			{
				return null;
			}
			else 
			{
				return input.ReadUTF();
			}
		}
		
		/// <summary>
		/// Reads a 32-bit signed integer from the wire.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		static public Int32 ReadIntFrom(DataInput input)
		{
			return input.ReadInt();
		}
		
		/// <summary>
		/// Reads a 64-bit signed integer from the wire.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		static public Int64 ReadLongFrom(DataInput input)
		{
			return input.ReadLong();
		}
		
		/// <summary>
		/// Reads a 64-bit double precision IEEE floating point
		/// number from the wire.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		static public Double ReadDoubleFrom(DataInput input)
		{
			return input.ReadDouble();
		}

		
		/// <summary>
		/// Reads an 8-bit boolean value from the wire.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		static public bool ReadBoolFrom(DataInput input)
		{
			return input.ReadBoolean();
		}

		
		/// <summary>
		/// Creates an object associated with the classId.
		/// </summary>
		/// <param name="classId"></param>
		/// <returns></returns>
		static protected IfcObject NewObjectForClassId(String classId)
		{
			IfcObject oRet;
			ConstructorInfo ci = (ConstructorInfo)classIdMap[classId];
			if (ci != null)
			{
				try
				{
					oRet = (IfcObject)ci.Invoke(null);
				}
				catch (TargetInvocationException tie)
				{
					// protocol error about broken implementation
					// this should never happen
					throw new ProtocolException("Class instantiation failure: " + tie.InnerException.Message);
				}
			}
			else 
			{
				// protocol error has occured
				throw new ProtocolException("Unknown class id '" + classId + "'");
			}

			return oRet;
		}
		
		/// <summary>
		/// Reads an IfcObject object from the wire. 
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		static public IfcObject ReadIfcObjectFrom(DataInput input)
		{
			IfcObject o;
			bool bIsNull = input.ReadBoolean();
			if (bIsNull)
			{
				o = null;
			}
			else
			{
				// read new object
				String newClassId = input.ReadUTF();
				o = NewObjectForClassId(newClassId);
				o.InitFrom(input);
			}

			return o;
		}

		/// <summary>
		/// Reads an ordered collection object.  Ordering is the same as it is
		/// on the wire.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		static public IList ReadIfcObjectCollectionFrom(DataInput input)
		{
			IList ic;
			bool bIsNull = input.ReadBoolean();
			
			if (bIsNull)
			{
				ic = null;
			}
			else
			{
				Int32 collectionSize = input.ReadInt();
			
				if (collectionSize >= 0)
				{
					// Create an ArrayList
					ic = new ArrayList();
					
					// Read elements
					for (int i = 0; i < collectionSize; i++)
					{						
						// read new object
						ic.Add(ReadIfcObjectFrom(input));
					}
				}
				else
				{
					ic = null;  // null list... kinda useless but can certainly happen.
				}
			}

			return ic;
		}

		
		/// <summary>
		/// Reads a collection of Strings from the wire.  The order of the original list
		/// is also guaranteed.
		/// </summary>
		/// <returns></returns>
		static public IList ReadStringCollectionFrom(DataInput input)
		{
			IList vc;
			bool bIsNull = input.ReadBoolean();
			
			if (bIsNull)
			{
				vc = null;
			}
			else
			{
				Int32 collectionSize = input.ReadInt();
				if (collectionSize >= 0)
				{
					// create an ArrayList because all prior information guarantees
					// ordering afterward.
					vc = new ArrayList();
					
					// read elements into the list
					for(int i = 0; i < collectionSize; i++)
					{
						vc.Add(ReadStringFrom(input));
					}
				}
				else
				{
					vc = null; // null list... useless but can happen
				}
			}

			return vc;
		}

		
		/// <summary>
		/// Reads a collection of Ints from the wire.  The order of the original list
		/// is also guaranteed.
		/// </summary>
		/// <returns></returns>
		static public IList ReadIntCollectionFrom(DataInput input)
		{
			IList vc;
			bool bIsNull = input.ReadBoolean();  // read presence indicator
			
			if (bIsNull)
			{
				vc = null;
			}
			else
			{
				Int32 collectionSize = input.ReadInt();
				if (collectionSize >= 0)
				{
					// create an ArrayList because all prior information guarantees
					// ordering afterward.
					vc = new ArrayList();
					
					// read elements into the list
					for(int i = 0; i < collectionSize; i++)
					{
						vc.Add(ReadIntFrom(input));
					}
				}
				else
				{
					vc = null; // null list... useless but can happen.
				}
			}

			return vc;
		}

		
		/// <summary>
		/// Supply methods for cloning
		/// 
		/// cloning a list of IfcObjects.  The ordering of the original list is preserved.
		/// </summary>
		/// <param name="listToClone"></param>
		/// <returns></returns>
		protected IList CloneListOfIfcObjects(IList listToClone)
		{
			if (listToClone == null) 
			{
				return null;
			}
			else
			{
				IList ret = new ArrayList(listToClone.Count);
				foreach (IfcAbstractObject obj in listToClone)
				{
					ret.Add(obj.Clone());
				}
				return ret;
			}
		}
			
		/// <summary>
		/// Tries to clone the provided object.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		protected IfcObject CloneIfcObject(IfcObject obj)
		{
			if (obj != null)
			{
				return obj.Clone();
			}
			else
			{
				return null;	// a null object.
			}
		}

		
		/// <summary>
		/// Clone a list of primitive-ish types.
		/// </summary>
		/// <param name="listToClone"></param>
		/// <returns></returns>
		protected IList CloneList(IList listToClone)
		{
			if (listToClone != null) 
			{
				return new ArrayList(listToClone);
			}
			else 
			{
				// a null clone list.
				return null;
			}
		}

	} // class
  

} // namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts

using System;
using ikvm.@internal;
using Object = java.lang.Object;
using StringBuffer = java.lang.StringBuffer;
using Arrays = java.util.Arrays;

namespace com.wn.retail.cm.posif
{
	/// <summary> Represents device configuration.<br/>
	/// Container of information about the configuration of the posIF device.
	/// 
	/// This info is split in <c>DeviceConfiguration</c> and <seealso cref="SystemInfo"/>
	/// The channel uses <see cref="DeviceConfigurationData"/> as data container.
	/// 
	/// </summary>
	public sealed class DeviceConfiguration:Object, ISerialize
	{
		internal System.String name;
		internal System.String version;
		internal CashType cashType;
		internal CassetteConfiguration[] cassettes;
		internal bool virtualDevice;
		
		
		/// <summary> Default constructor</summary>
		public DeviceConfiguration()
		{
		}
		
		
		/// <summary> Constructor with all necessary parameters.</summary>
		/// <param name="name">                        posIF device class name of current Ado
		/// </param>
		/// <param name="version">                     posIF device version of current Ado
		/// </param>
		/// <param name="cashType">                    UserData configuration of currently running device
		/// </param>
		/// <param name="cassettes">                   cassette configuration of currently running device
		/// </param>
		/// <param name="virtualDevice">               true, if it's the virtual device of test bench
		/// </param>
		public DeviceConfiguration(System.String name, System.String version, CashType cashType, CassetteConfiguration[] cassettes, bool virtualDevice)
		{
			bool bVal = virtualDevice;
			this.name = name;
			this.version = version;
			this.cashType = cashType;
			this.cassettes = cassettes;
			this.virtualDevice = bVal;
		}
		
		/// <summary> Put all attributes into the given channel.</summary>
		/// <param name="ch">                  the target channel
		/// 
		/// </param>
		/// <exception cref="ChannelException">when a problem occurs.
		/// </exception>
		public void  put(IChannel ch)
		{
			ch.putString(name);
			ch.putString(version);
			ch.putEnum(cashType);
			ch.putArray(cassettes);
			ch.putBoolean(virtualDevice);
		}
		
		/// <summary> Get all attributes from the given channel.</summary>
		/// <param name="ch">                  the source channel
		/// 
		/// </param>
		/// <exception cref="ChannelException">when a problem occurs.
		/// </exception>
		public void  get(IChannel ch)
		{
			name = ch.getString();
			version = ch.getString();
			cashType = (CashType) ch.getEnum(ClassLiteral<CashType>.Value);
			cassettes = (CassetteConfiguration[]) ch.getArray(ClassLiteral<CassetteConfiguration>.Value);
			virtualDevice = ch.getBoolean();
		}
		
		/// <summary> Getter. Device class name.
		/// 
		/// </summary>
		/// <returns> Device class name.
		/// 
		/// </returns>
		public System.String getName()
		{
			return name;
		}
		
		/// <summary> Setter. Device class name.</summary>
		/// <param name="name">                        device class name.
		/// 
		/// </param>
		public void  setName(System.String name)
		{
			this.name = name;
		}
		
		/// <summary> Getter. Device version.
		/// 
		/// </summary>
		/// <returns> Device version.
		/// 
		/// </returns>
		public System.String getVersion()
		{
			return version;
		}
		
		/// <summary> Setter. Device version</summary>
		/// <param name="version">                     device version.
		/// 
		/// </param>
		public void  setVersion(System.String version)
		{
			this.version = version;
		}
		
		/// <summary> Getter. Currently running device's cash type.
		/// 
		/// </summary>
		/// <returns> The cash type of the Ado's device.
		/// 
		/// </returns>
		public CashType getCashType()
		{
			return cashType;
		}
		
		/// <summary> Setter. Currently running device's cash type.</summary>
		/// <param name="cashType">      cash type
		/// 
		/// </param>
		public void  setCashType(CashType cashType)
		{
			this.cashType = cashType;
		}
		
		/// <summary> Getter. Array of cassette configurations.</summary>
		/// <returns> Configurations of all inserted cassettes.
		/// 
		/// </returns>
		public CassetteConfiguration[] getCassettes()
		{
			return cassettes;
		}
		
		/// <summary> Setter. Array of cassette configurations.</summary>
		/// <param name="cassettes">                   cassette configurations
		/// 
		/// </param>
		public void  setCassettes(CassetteConfiguration[] cassettes)
		{
			this.cassettes = cassettes;
		}
		
		/// <summary> Getter. Property virtual device<p>
		/// Property of a posIF device.<p>
		/// Determines how the posIF device treats its requests.
		/// <br/>Some device implementations have to implement the virtual device
		/// feature.
		/// How the feature is realized depends on the implementation.
		/// </summary>
		/// <returns> true if virtual device functionality is enabled, false otherwise.
		/// 
		/// </returns>
		public bool isVirtualDevice()
		{
			return virtualDevice;
		}
		
		/// <summary> Setter. Property virtual device<p>
		/// Property of a posIF device.<p>
		/// Determines how the posIF device treats its requests.
		/// <br/>Some device implementations have to implement the virtual device
		/// feature.
		/// How the feature is realized depends on the implementation.
		/// 
		/// </summary>
		/// <param name="virtualDevice">               virtual device value
		/// 
		/// </param>
		public void  setVirtualDevice(bool virtualDevice)
		{
			bool bVal = virtualDevice;
			this.virtualDevice = bVal;
		}
		
		/// <summary> Get string describing attributes.</summary>
		/// <returns> String of attributes
		/// 
		/// </returns>
		public override System.String toString()
		{
			StringBuffer sb = new StringBuffer("{");
			sb.append(Formatter.quote(name));
			sb.append(", ");
			sb.append(Formatter.quote(version));
			sb.append(", ");
			sb.append(cashType);
			sb.append(", ");
			sb.append(Arrays.toString((System.Object[]) cassettes));
			sb.append(", ");
			sb.append(virtualDevice);
			return sb.append("}").toString();
		}
		
		/// <summary> Get info from string.</summary>
		/// <param name="p">     source string
		/// 
		/// </param>
		/// <exception cref="java.text.ParseException">when a problem occurs.
		/// </exception>
		public void  parse(IParser p)
		{
			p.parseChar('{');
			name = p.parseString();
			p.parseChar(',');
			version = p.parseString();
			p.parseChar(',');
			cashType = (CashType) p.parseEnum(ClassLiteral<CashType>.Value);
			p.parseChar(',');
			cassettes = (CassetteConfiguration[]) p.parseArray(ClassLiteral<CassetteConfiguration>.Value);
			p.parseChar(',');
			virtualDevice = p.parseBoolean();
			p.parseChar('}');
		}
	}
}

/*
 * Holds the interface version and the library revision as strings, both set by the static
 * constructor.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	public class Version : java.lang.Object
	{
		public static string INTERFACE_VERSION;
		internal static string LIBRARY_REVISION;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(3)]
		public Version() 
		{
		}
		
		/// <summary>
		/// Runs once, before the type is first used.
		/// </summary>
		static Version() 
		{
			INTERFACE_VERSION = "3.17";
			LIBRARY_REVISION = "1";
		}
	}
}

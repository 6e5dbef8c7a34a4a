/*
 * A COM interface joining the _DOPOS_MSR members and events; CoClass makes new OPOS_MSR() create
 * an OPOS_MSRClass.
 */
using System.Runtime.InteropServices;

namespace MSRLib
{
	[ComImport, Guid("80E3BA41-326B-11D0-94DE-0000E8A5A107"), CoClass(typeof(OPOS_MSRClass))]
	public interface OPOS_MSR : _DOPOS_MSR, _DOPOS_MSREvents_Event
	{
	}
}

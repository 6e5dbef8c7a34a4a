/*
 * A non-writable MemoryStream over the UTF-8 bytes of the given string.
 */
using System.IO;
using System.Text;
using Core.Types;

namespace Core.Tools
{
	public class StringUtf8ReadOnlyStream : MemoryStream
	{
		public StringUtf8ReadOnlyStream([NotNull] string str)
			: base(Encoding.UTF8.GetBytes(str), false)
		{
		}
	}
}

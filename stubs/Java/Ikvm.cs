// Stand-in for the parts of the IKVM runtime (IKVM.Attributes, IKVM.Runtime, ikvm.internal) that the
// IKVM-converted cash-management client (com.wn.retail.cm.posif) uses: the metadata attributes (kept, no effect),
// ByteCodeHelper's exception mapping and array copy, class literals and caller IDs.
using System;

namespace IKVM.Attributes
{
    [Flags]
    public enum Modifiers : ushort
    {
        Public = 0x0001, Private = 0x0002, Protected = 0x0004, Static = 0x0008, Final = 0x0010, Super = 0x0020,
        Synchronized = 0x0020, Volatile = 0x0040, Bridge = 0x0040, Transient = 0x0080, VarArgs = 0x0080,
        Native = 0x0100, Interface = 0x0200, Abstract = 0x0400, Strictfp = 0x0800, Synthetic = 0x1000,
        Annotation = 0x2000, Enum = 0x4000
    }

    public sealed class HideFromJavaAttribute : Attribute { }
    public sealed class HideFromReflectionAttribute : Attribute { }
    public sealed class ImplementsAttribute : Attribute { public ImplementsAttribute(string[] interfaces) { } }
    public sealed class InnerClassAttribute : Attribute { public InnerClassAttribute(string innerClassName, Modifiers modifiers) { } }
    public sealed class LineNumberTableAttribute : Attribute
    {
        public LineNumberTableAttribute(byte[] table) { }
        public LineNumberTableAttribute(ushort line) { }
    }
    public sealed class ModifiersAttribute : Attribute { public ModifiersAttribute(Modifiers modifiers) { } }
    public sealed class NameSigAttribute : Attribute { public NameSigAttribute(string name, string sig) { } }
    public sealed class SignatureAttribute : Attribute { public SignatureAttribute(string signature) { } }
    public sealed class SourceFileAttribute : Attribute { public SourceFileAttribute(string file) { } }
    public sealed class ThrowsAttribute : Attribute { public ThrowsAttribute(params string[] classes) { } }
}

namespace IKVM.Runtime
{
    public static class ByteCodeHelper
    {
        [Flags]
        public enum MapFlags { None = 0, Unused = 1, NoRemapping = 2 }

        /// <summary>The exception as T: Java exceptions as they are, other .NET exceptions as a java.lang.RuntimeException.</summary>
        public static T MapException<T>(Exception x, MapFlags mode) where T : Exception
        {
            if (x is T) return (T)x;
            if (x is java.lang.Throwable) return null;
            // IKVM itself maps many more .NET exceptions to their Java counterparts, for example
            // NullReferenceException to java.lang.NullPointerException. This stub knows only
            // interruption and I/O or socket errors, and turns every other .NET exception into
            // java.lang.RuntimeException.
            Exception mapped = x is System.Threading.ThreadInterruptedException ? new java.lang.InterruptedException()
                : x is System.IO.IOException || x is System.Net.Sockets.SocketException ? new java.io.IOException(x.Message)
                : (Exception)new java.lang.RuntimeException(x.Message);
            return mapped as T;
        }

        public static void arraycopy_fast(Array src, int srcPos, Array dest, int destPos, int length)
        {
            Array.Copy(src, srcPos, dest, destPos, length);
        }
    }
}

namespace ikvm.@internal
{
    public abstract class CallerID
    {
        protected CallerID() { }
    }

    public static class ClassLiteral<T>
    {
        public static java.lang.Class Value { get { return typeof(T); } }
    }
}

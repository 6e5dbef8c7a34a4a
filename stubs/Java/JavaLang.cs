// Stand-in for the java.lang, java.lang.reflect and java.text classes of the Java class library that
// the IKVM-converted cash-management client (com.wn.retail.cm.posif) calls, written over .NET with Java's behaviour:
// objects, enums, exceptions, boxed values, Java text formatting, threads and reflection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace java.lang
{
    public class Object
    {
        public virtual string toString()
        {
            return getClass().getName() + "@" + GetHashCode().ToString("x");
        }

        public override string ToString() { return toString(); }

        public Class getClass() { return GetType(); }

        public static Class instancehelper_getClass(object o) { return o.GetType(); }

        /// <summary>Object.wait: the caller holds the monitor (lock); 0 waits without limit.</summary>
        public void wait(long timeout)
        {
            // Java's wait takes any long and rejects a negative one; here the timeout is cast to
            // int, and only .NET Thread.Interrupt ends the wait early, not this stub's
            // Thread.interrupt.
            try { Monitor.Wait(this, timeout == 0 ? Timeout.Infinite : (int)timeout); }
            catch (ThreadInterruptedException) { throw new InterruptedException(); }
        }

        public void notifyAll() { Monitor.PulseAll(this); }
    }

    public class Class
    {
        private readonly global::System.Type type;

        private Class(global::System.Type type) { this.type = type; }

        public static implicit operator Class(global::System.Type type) { return type == null ? null : new Class(type); }

        /// <summary>
        /// Array and generic types keep their .NET names here (System.String[] rather than Java's
        /// [Ljava.lang.String;); only the nested-type separator is turned into $.
        /// </summary>
        public string getName() { return type.FullName.Replace('+', '$'); }
        public string getSimpleName() { return type.Name; }
        public Class getComponentType() { return type.GetElementType(); }
        internal global::System.Type Type { get { return type; } }

        public object newInstance(ikvm.@internal.CallerID callerID)
        {
            try { return global::System.Activator.CreateInstance(type, true); }
            catch (MissingMethodException e) { throw new InstantiationException(e.Message); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public reflect.Method[] getDeclaredMethods(ikvm.@internal.CallerID callerID)
        {
            return type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                .Select(m => new reflect.Method(m)).ToArray();
        }

        /// <summary>The constants of an enum class, in declaration order (its static values()).</summary>
        internal Enum[] EnumConstants()
        {
            return ((global::System.Array)type.GetMethod("values", global::System.Type.EmptyTypes).Invoke(null, null)).Cast<Enum>().ToArray();
        }

        public override bool Equals(object obj) { return obj is Class && ((Class)obj).type == type; }
        public override int GetHashCode() { return type.GetHashCode(); }
        public override string ToString() { return (type.IsInterface ? "interface " : "class ") + getName(); }
    }

    public abstract class Enum : Object
    {
        private readonly string _name;
        private readonly int _ordinal;

        protected Enum(string name, int ordinal)
        {
            _name = name;
            _ordinal = ordinal;
        }

        public string name() { return _name; }
        public int ordinal() { return _ordinal; }
        public override string toString() { return _name; }
        /// <summary>
        /// Java's compareTo throws ClassCastException for constants of another enum class; this one
        /// subtracts the ordinals of any two constants.
        /// </summary>
        public int compareTo(Enum o) { return _ordinal - o._ordinal; }

        public static Enum valueOf(Class enumType, string name)
        {
            if (name == null) throw new NullPointerException("Name is null");
            foreach (Enum e in enumType.EnumConstants())
                if (e._name == name) return e;
            throw new IllegalArgumentException("No enum constant " + enumType.getName() + "." + name);
        }
    }

    public interface Runnable
    {
        void run();
    }

    public class Throwable : global::System.Exception
    {
        private readonly string detailMessage;

        public Throwable() { }
        public Throwable(string message) : base(message) { detailMessage = message; }
        public Throwable(string message, global::System.Exception cause) : base(message, cause) { detailMessage = message; }
        protected Throwable(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual string getMessage() { return detailMessage; }

        public virtual string toString()
        {
            string message = getMessage();
            return GetType().FullName + (message != null ? ": " + message : "");
        }

        public override string ToString() { return toString(); }

        public static string instancehelper_getMessage(global::System.Exception e)
        {
            return e is Throwable ? ((Throwable)e).getMessage() : e.Message;
        }

        public static void instancehelper_printStackTrace(global::System.Exception e)
        {
            instancehelper_printStackTrace(e, System.err);
        }

        public static void instancehelper_printStackTrace(global::System.Exception e, io.PrintStream s)
        {
            s.println(e.ToString() + global::System.Environment.NewLine + e.StackTrace);
        }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, global::System.Exception cause) : base(message, cause) { }
        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException { public IllegalArgumentException(string message) : base(message) { } }
    public class NullPointerException : RuntimeException { public NullPointerException(string message) : base(message) { } }
    public class SecurityException : RuntimeException { public SecurityException(string message) : base(message) { } }
    public class InstantiationException : Exception { public InstantiationException(string message) : base(message) { } }
    public class IllegalAccessException : Exception { public IllegalAccessException(string message) : base(message) { } }
    public class InterruptedException : Exception { }
    public class NoSuchFieldError : Error { }

    public sealed class Boolean : Object
    {
        public static readonly Boolean TRUE = new Boolean(true), FALSE = new Boolean(false);
        private readonly bool value;
        private Boolean(bool value) { this.value = value; }
        public static Boolean valueOf(bool b) { return b ? TRUE : FALSE; }
        public bool booleanValue() { return value; }
        public override string toString() { return value ? "true" : "false"; }
    }

    /// <summary>The boxed numbers: Integer, Long and Short share their behaviour.</summary>
    public abstract class Number : Object
    {
        internal readonly long value;
        protected Number(long value) { this.value = value; }
        public override string toString() { return value.ToString(CultureInfo.InvariantCulture); }
        public override bool Equals(object obj) { return obj != null && obj.GetType() == GetType() && ((Number)obj).value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
    }

    public sealed class Integer : Number
    {
        private Integer(int value) : base(value) { }
        /// <summary>
        /// Java caches values from -128 to 127, so == holds for them there; here each call makes a
        /// new object, and only Equals matches.
        /// </summary>
        public static Integer valueOf(int i) { return new Integer(i); }
        public int intValue() { return (int)value; }
    }

    public sealed class Long : Number
    {
        private Long(long value) : base(value) { }
        public static Long valueOf(long l) { return new Long(l); }
    }

    public sealed class Short : Number
    {
        private Short(short value) : base(value) { }
        public static Short valueOf(short s) { return new Short(s); }
    }

    public sealed class String
    {
        public static string format(string format, params object[] args) { return Formatter.Format(format, args); }

        public static bool instancehelper_equals(string s, object o) { return o is string && (string)o == s; }

        public static bool instancehelper_equalsIgnoreCase(string s, string other)
        {
            return other != null && string.Equals(s, other, global::System.StringComparison.OrdinalIgnoreCase);
        }
    }

    public sealed class StringBuffer : Object
    {
        /// <summary>
        /// Java's StringBuffer is synchronized; these appends take no lock.
        /// </summary>
        private readonly StringBuilder text;

        public StringBuffer() { text = new StringBuilder(); }
        public StringBuffer(string s) { text = new StringBuilder(s); }

        public StringBuffer append(string s) { text.Append(s ?? "null"); return this; }
        public StringBuffer append(object o) { text.Append(Formatter.Text(o)); return this; }
        public StringBuffer append(int i) { text.Append(i.ToString(CultureInfo.InvariantCulture)); return this; }
        public StringBuffer append(long l) { text.Append(l.ToString(CultureInfo.InvariantCulture)); return this; }
        public StringBuffer append(bool b) { text.Append(b ? "true" : "false"); return this; }
        public StringBuffer append(char c) { text.Append(c); return this; }
        public override string toString() { return text.ToString(); }
    }

    public static class System
    {
        public static readonly io.PrintStream err = new io.PrintStream(global::System.Console.Error);

        /// <summary>Java system properties come from the environment variable of the same name.</summary>
        public static string getProperty(string key) { return global::System.Environment.GetEnvironmentVariable(key); }
    }

    /// <summary>A Java thread: interrupt sets the flag and wakes sleep; an uncaught exception is printed and ends only this thread.</summary>
    public class Thread : Object
    {
        [global::System.ThreadStatic]
        private static Thread current;
        private readonly global::System.Threading.Thread thread;
        private readonly ManualResetEvent interruptSignal = new ManualResetEvent(false);
        private volatile bool interrupted;

        public Thread(Runnable target)
        {
            thread = new global::System.Threading.Thread(() =>
            {
                current = this;
                try { target.run(); }
                catch (global::System.Exception e) { System.err.println("Exception in thread: " + e); }
            });
        }

        public void start() { thread.Start(); }

        /// <summary>
        /// Unlike Java, this does not wake wait, join or Semaphore.acquire; only sleep watches the
        /// signal.
        /// </summary>
        public void interrupt()
        {
            interrupted = true;
            interruptSignal.Set();
        }

        public bool isInterrupted() { return interrupted; }

        /// <summary>
        /// .NET Join throws ThreadStateException on a thread that was never started, where Java's
        /// join returns at once.
        /// </summary>
        public void join() { thread.Join(); }

        public static void sleep(long millis)
        {
            // A negative millis throws IllegalArgumentException in Java; here -1 sleeps without
            // limit and other negatives throw ArgumentOutOfRangeException, and threads not made by
            // this class cannot be interrupted.
            Thread self = current;
            if (self == null)
                global::System.Threading.Thread.Sleep((int)millis);
            else if (self.interruptSignal.WaitOne((int)millis))
            {
                self.interrupted = false;
                self.interruptSignal.Reset();
                throw new InterruptedException();
            }
        }
    }

    /// <summary>java.util.Formatter's conversions used here: %s %d %b %n %% and the date/time %tF %tT.</summary>
    internal static class Formatter
    {
        /// <summary>
        /// Precision is not matched, so "%.2f" stays as literal text, and %S, %x or any unknown
        /// letter falls through to plain text, where Java would format it, upper-case it or throw.
        /// </summary>
        private static readonly Regex Spec = new Regex(@"%(\d+\$)?(-)?(\d+)?([tT]?)([a-zA-Z%])");

        internal static string Text(object o)
        {
            if (o == null) return "null";
            if (o is bool) return (bool)o ? "true" : "false";
            if (o is global::System.IFormattable) return ((global::System.IFormattable)o).ToString(null, CultureInfo.InvariantCulture);
            return o.ToString();
        }

        internal static string Format(string format, object[] args)
        {
            int next = 0;
            return Spec.Replace(format, m =>
            {
                char conversion = m.Groups[5].Value[0];
                if (conversion == '%') return "%";
                // Java's %n uses the line.separator property; here it is always \n.
                if (conversion == 'n') return "\n";
                object arg = args[m.Groups[1].Success ? int.Parse(m.Groups[1].Value.TrimEnd('$')) - 1 : next++];
                string text;
                if (m.Groups[4].Value != "")
                {
                    global::System.DateTime t = ((util.Date)arg).ToLocalDateTime();
                    // Every t conversion other than F, such as %tY, gives HH:mm:ss here, and an
                    // argument that is not util.Date throws InvalidCastException, where Java also
                    // takes Long and Calendar.
                    text = conversion == 'F' ? t.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : t.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                }
                else if (conversion == 'b')
                    text = arg == null ? "false" : arg is bool || arg is Boolean ? Text(arg) : "true";
                else
                    text = Text(arg);
                if (m.Groups[3].Success)
                {
                    int width = int.Parse(m.Groups[3].Value);
                    text = m.Groups[2].Success ? text.PadRight(width) : text.PadLeft(width);
                }
                return text;
            });
        }
    }
}

namespace java.lang.reflect
{
    public sealed class Method
    {
        private readonly MethodInfo method;

        internal Method(MethodInfo method) { this.method = method; }

        public string getName() { return method.Name; }

        public object invoke(object obj, object[] args, ikvm.@internal.CallerID callerID)
        {
            try { return method.Invoke(obj, args); }
            catch (TargetInvocationException e) { throw new InvocationTargetException(e.InnerException); }
        }
    }

    public class InvocationTargetException : Exception
    {
        private readonly global::System.Exception target;
        public InvocationTargetException(global::System.Exception target) { this.target = target; }
        public global::System.Exception getTargetException() { return target; }
    }

    public static class Array
    {
        public static object newInstance(Class componentType, int length)
        {
            return global::System.Array.CreateInstance(componentType.Type, length);
        }
    }
}

namespace java.text
{
    public class ParseException : Exception
    {
        private readonly int errorOffset;
        public ParseException(string message, int errorOffset) : base(message) { this.errorOffset = errorOffset; }
        public int getErrorOffset() { return errorOffset; }
    }
}

namespace java.lang
{
    public class IndexOutOfBoundsException : RuntimeException { public IndexOutOfBoundsException(string message) : base(message) { } }
    public class ClassCastException : RuntimeException { public ClassCastException(string message) : base(message) { } }
}

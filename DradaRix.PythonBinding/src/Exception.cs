/*
 * Wraps a script runtime error as a managed exception that holds its type name, message and frame
 * list, and keeps a static registry that maps type names to factory delegates. Type initialization
 * seeds the registry with three names, and RegisterExceptions adds more. Reraise walks a type's
 * MRO names in order and throws whatever the first registered factory builds. StackTrace renders
 * the script frames, newest first, followed by the managed trace with the binding's call frames
 * cut away.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace DradaRix.PythonBinding
{
    // A python exception
    public class Exception : System.Exception
    {
        private readonly string type;
        private readonly string value;
        private readonly List<StackFrame> traceback;

        // Dictionary of registered python exception types
        public delegate Exception MakeException(string msg, List<StackFrame> tb);
        /// <summary>
        /// RegisterExceptions fills this; an unregistered name can still be matched through a base
        /// class further along the MRO.
        /// </summary>
        public static Dictionary<string, MakeException> Exceptions = new Dictionary<string, MakeException>();

        // Helper for registering python exceptions
        public class RegisterExceptions
        {
            /// <summary>
            /// Adds entries one at a time and throws on the first name already present, so entries
            /// enumerated before that name stay registered.
            /// </summary>
            public RegisterExceptions(Dictionary<string, MakeException> exceptions)
            {
                foreach (KeyValuePair<string, MakeException> kv in exceptions)
                {
                    string key = kv.Key;
                    MakeException value = kv.Value;

                    if (Exceptions.ContainsKey(key))
                    {
                      throw new System.Exception(String.Format("Python exception {0} already registered", key));
                    }
                    Exceptions[key] = value;
                }
            }
        }

        // Re-raise a python exception originating from the binding.
        // To re-raise the correct Exception class, pass in the full MRO of the exception.
        public static void Reraise(List<string> excTypeMro, string excVal, List<StackFrame> excTb)
        {
            if (excTypeMro.Count == 0)
            {
                string extra = "";
                if (excVal != null)
                    extra = ": " + excVal;
                throw new System.Exception(String.Format("PythonBinding got exception with type not set{0}", extra));
            }
            // An MRO lists the most derived type first, so a registered subclass wins over its
            // bases; e.g. ["KeyError","LookupError","Exception"] with only the defaults registered
            // throws an Exception.
            foreach (String t in excTypeMro)
            {
                if (Exceptions.ContainsKey(t))
                {
                    var make = Exceptions[t];
                    throw make(excVal, excTb);
                }
            }
            throw new System.Exception(String.Format("Python.Reraise got unexpected exception type: {0}", excTypeMro[0]));
        }

        /// <summary>
        /// Kept only for its constructor's side effect; it must stay below Exceptions, because
        /// static initializers run in textual order and Exceptions would otherwise still be null
        /// here.
        /// </summary>
        static readonly RegisterExceptions RegisterDefaultExceptions = new RegisterExceptions(new Dictionary<string, MakeException>
        {
            { "Exception", (msg, tb) => new Exception(msg, tb) },
            { "TypeError", (msg, tb) => new TypeError(msg, tb) },
            { "ValueError", (msg, tb) => new ValueError(msg, tb) },
        });

        public Exception(string msg, List<StackFrame> traceback) : this("Exception", msg, traceback) { }
        public Exception(string type, string msg, List<StackFrame> traceback) : base(msg)
        {
            this.type = type;
            this.value = msg;
            this.traceback = traceback;
        }

        public string Type { get { return this.type; } }
        public string Value { get { return this.value; } }
        public List<StackFrame> Traceback { get { return this.traceback; } }

        private static string FormatFrame(StackFrame stackFrame)
        {
            string res = String.Format("   File \"{0}\", line {1}, in {2}\n", stackFrame.FileName, stackFrame.LineNr, stackFrame.FunctionName);
            if (stackFrame.CodeLine != null)
                res += String.Format("     {0}\n", stackFrame.CodeLine.Trim());
            return res;
        }

        static IEnumerable<T> Reversed<T>(IEnumerable<T> input)
        {
            // A Stack enumerates the last pushed item first, so this yields the input in reverse
            // order.
            Stack<T> tmp = new Stack<T>();
            foreach (T t in input)
            {
                tmp.Push(t);
            }
            return tmp;
        }

        private static string FormatTraceback(List<StackFrame> traceback)
        {
          StringBuilder res = new StringBuilder();
          foreach (StackFrame sf in Reversed(traceback))
          {
            // The entry_point call line and every frame reversed after it, meaning those listed
            // before it, are dropped; e.g. [A, entry, B, C] prints C then B.
            if (sf.CodeLine != null && sf.CodeLine.Trim() == "result = entry_point_function(session, *args, **kwargs)")
            {
              break;
            }
            res.Append(FormatFrame(sf));
          }
          return res.ToString();
        }

        static readonly Regex LastPythonBindingInternalsLine = new Regex(
            @"\n.*DradaRix\.PythonBinding\.Callable\`\d+\.Call\(A[ \t]+argument\)[ \t]+.*DradaRix\\Net\\PythonBinding\\Callable\.cs.*\d+[ \t]*",
            RegexOptions.Multiline | RegexOptions.Compiled);


        // The python traceback followed by the managed stack trace, without the binding's internal frames.
        public override string StackTrace
        {
            get
            {
                // Match finds the earliest such line, and everything up to its end is treated as
                // binding frames.
                Match lastPythonBindingInternalsLine = LastPythonBindingInternalsLine.Match(base.StackTrace);

                string messagesTraceback = base.StackTrace;
                if (lastPythonBindingInternalsLine.Success)
                {
                    Group group = lastPythonBindingInternalsLine.Groups[0];
                    string actualStackTrace = base.StackTrace.Substring(group.Index + group.Length);
                    // Removes the line break left at the cut so the managed frames start on their
                    // own line.
                    messagesTraceback = actualStackTrace.TrimStart(new [] { '\n', '\r' });
                }
                return FormatTraceback(traceback) + messagesTraceback;
            }
        }
    }
}

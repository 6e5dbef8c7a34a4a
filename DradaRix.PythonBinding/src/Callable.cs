/*
 * Calls a Python entry point with one typed argument and returns its typed result. The call goes
 * as one JSON line to a python3 process running python_binding.py (beside this assembly), which
 * imports the module, runs entry_point_function(session, argument) and answers with the result or
 * with the error's type MRO, value and traceback; an error is re-raised through Exception.Reraise.
 * All Callables share that one process and its session; it starts at the first call and again
 * after it has ended. DRADARIX_PYTHON names another interpreter than python3.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace DradaRix.PythonBinding
{
    public class Callable<R, A>
    {
        private readonly string moduleName;
        private readonly string functionName;

        // "SelsaFen.pay" with "pay" is the function pay of the module SelsaFen.
        public Callable(string qualifiedName, string functionName)
        {
            string suffix = "." + functionName;
            this.moduleName = qualifiedName.EndsWith(suffix) ? qualifiedName.Substring(0, qualifiedName.Length - suffix.Length) : qualifiedName;
            this.functionName = functionName;
        }

        public R Call(A argument)
        {
            JObject reply = Interpreter.Call(moduleName, functionName, argument);
            JToken error = reply["error"];
            if (error != null)
            {
                Exception.Reraise(error["mro"].ToObject<List<string>>(), (string)error["value"], error["traceback"].ToObject<List<StackFrame>>());
            }
            JToken result = reply["result"];
            if (result == null || result.Type == JTokenType.Null)
                return default(R);
            return result.ToObject<R>(Interpreter.Serializer);
        }
    }

    internal static class Interpreter
    {
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            StringEscapeHandling = StringEscapeHandling.EscapeNonAscii,
        });

        private static readonly object sync = new object();
        private static Process process;
        private static TextWriter input;

        internal static JObject Call(string module, string function, object argument)
        {
            lock (sync)
            {
                if (process == null || process.HasExited)
                    Start();
                var request = new JObject
                {
                    { "module", module },
                    { "function", function },
                    { "args", new JArray(argument == null ? JValue.CreateNull() : JToken.FromObject(argument, Serializer)) },
                };
                input.WriteLine(request.ToString(Formatting.None));
                input.Flush();
                string line = process.StandardOutput.ReadLine();
                if (line == null)
                    throw new CppException("PythonProcess", "python process ended", module + "." + function);
                using (var reader = new JsonTextReader(new StringReader(line)) { FloatParseHandling = FloatParseHandling.Decimal, DateParseHandling = DateParseHandling.None })
                {
                    return JObject.Load(reader);
                }
            }
        }

        private static void Start()
        {
            string python = Environment.GetEnvironmentVariable("DRADARIX_PYTHON") ?? "python3";
            string host = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "python_binding.py");
            var info = new ProcessStartInfo(python, "-u \"" + host + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = new UTF8Encoding(false),
            };
            try
            {
                process = Process.Start(info);
            }
            catch (System.Exception e)
            {
                throw new CppException(e.GetType().FullName, e.Message, python + " " + host);
            }
            input = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false));
        }
    }
}

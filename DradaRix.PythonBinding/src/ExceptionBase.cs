/*
 * Base of the errors the binding itself raises (CppException, PythonException), and the two Python
 * error types registered by default besides Exception.
 */
using System.Collections.Generic;

namespace DradaRix.PythonBinding
{
public class ExceptionBase : System.Exception
{
    public ExceptionBase(string cpp_type, string what, string where)
        : base(string.Format("{0}: {1} ({2})", cpp_type, what, where))
    {
    }
}

public class TypeError : Exception
{
    public TypeError(string msg, List<StackFrame> tb) : base("TypeError", msg, tb) { }
}

public class ValueError : Exception
{
    public ValueError(string msg, List<StackFrame> tb) : base("ValueError", msg, tb) { }
}

} // namespace DradaRix.PythonBinding

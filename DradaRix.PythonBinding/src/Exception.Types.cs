/*
 * Plain data types: StackFrame holds one script frame's file, optional line number, function and
 * source text, and two exception types pass three strings to ExceptionBase.
 */
namespace DradaRix.PythonBinding
{
public class StackFrame
{
    public string FileName { get; set; }
    public int? LineNr { get; set; }
    public string FunctionName { get; set; }
    public string CodeLine { get; set; }
}

public class CppException : ExceptionBase
{
    public CppException(string cpp_type, string what, string where) : base(cpp_type, what, where)
    {
    }
}

public class PythonException : ExceptionBase
{
    public PythonException(string cpp_type, string what, string where) : base(cpp_type, what, where)
    {
    }
}

} // namespace DradaRix.PythonBinding

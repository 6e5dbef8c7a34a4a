/*
 * Stand-in for Spring.NET's Spring.Expressions.ExpressionEvaluator (Spring.NET is not served).
 * It evaluates the subset of the Spring expression language that Core.Tools' expression contexts
 * offer: properties, fields, methods and indexers of the root (instance or static), #variables,
 * T(Alias) type references, 'string', integer and real literals (1.5 is double, 1.5m decimal),
 * true/false/null, unary - and !, * / % + -, comparisons, and/or and ?: .
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Spring.Core.TypeResolution;

namespace Spring.Expressions
{
    public static class ExpressionEvaluator
    {
        public static object GetValue(object root, string expression)
        {
            return GetValue(root, expression, null);
        }

        public static object GetValue(object root, string expression, IDictionary variables)
        {
            var parser = new Parser(expression, root, variables);
            var value = parser.ParseExpression();
            parser.ExpectEnd();
            return value;
        }

        private sealed class Parser
        {
            private readonly string _text;
            private readonly object _root;
            private readonly IDictionary _variables;
            private int _pos;

            public Parser(string text, object root, IDictionary variables)
            {
                _text = text;
                _root = root;
                _variables = variables;
            }

            public void ExpectEnd()
            {
                SkipSpaces();
                if (_pos < _text.Length)
                    throw Error("unexpected '" + _text[_pos] + "'");
            }

            /// <summary>
            /// Both branches are parsed, and so evaluated, before the condition picks one, so a
            /// failing branch that Spring.NET would skip still runs here: with #x null, #x == null
            /// ? 0 : #x.Count throws "member access on null" instead of giving 0.
            /// </summary>
            public object ParseExpression()
            {
                var condition = ParseOr();
                if (!Accept("?"))
                    return condition;
                var whenTrue = ParseExpression();
                Expect(":");
                var whenFalse = ParseExpression();
                return ToBool(condition) ? whenTrue : whenFalse;
            }

            private object ParseOr()
            {
                var left = ParseAnd();
                // The right operand is always evaluated, unlike Spring.NET's short-circuiting or:
                // with #x null, #x == null or #x.Count == 0 throws here rather than giving true.
                while (Accept("||") || AcceptWord("or"))
                {
                    var right = ParseAnd();
                    left = ToBool(left) || ToBool(right);
                }
                return left;
            }

            private object ParseAnd()
            {
                var left = ParseComparison();
                // Likewise the right operand is evaluated even when the left one is false, where
                // Spring.NET's and would stop.
                while (Accept("&&") || AcceptWord("and"))
                {
                    var right = ParseComparison();
                    left = ToBool(left) && ToBool(right);
                }
                return left;
            }

            private object ParseComparison()
            {
                var left = ParseAdditive();
                // Only these six operators are read; Spring.NET's in, between, like, matches and
                // is comparisons end parsing here, so a in {1,2} fails in ExpectEnd with
                // unexpected 'i'.
                foreach (var op in new[] { "==", "!=", "<=", ">=", "<", ">" })
                {
                    if (Accept(op))
                        return Compare(op, left, ParseAdditive());
                }
                return left;
            }

            private object ParseAdditive()
            {
                var left = ParseMultiplicative();
                while (true)
                {
                    if (Accept("+")) left = Arithmetic('+', left, ParseMultiplicative());
                    else if (Accept("-")) left = Arithmetic('-', left, ParseMultiplicative());
                    else return left;
                }
            }

            /// <summary>
            /// There is no ^ here, which Spring.NET reads as power: 2^3 stops at the '^' and
            /// ExpectEnd throws unexpected '^'.
            /// </summary>
            private object ParseMultiplicative()
            {
                var left = ParseUnary();
                while (true)
                {
                    if (Accept("*")) left = Arithmetic('*', left, ParseUnary());
                    else if (Accept("/")) left = Arithmetic('/', left, ParseUnary());
                    else if (Accept("%")) left = Arithmetic('%', left, ParseUnary());
                    else return left;
                }
            }

            private object ParseUnary()
            {
                if (Accept("-")) return Arithmetic('-', 0, ParseUnary());
                if (Accept("!") || AcceptWord("not")) return !ToBool(ParseUnary());
                return ParsePostfix(ParsePrimary());
            }

            private object ParsePrimary()
            {
                SkipSpaces();
                if (_pos >= _text.Length)
                    throw Error("unexpected end");
                var c = _text[_pos];
                if (c == '(')
                {
                    _pos++;
                    var inner = ParseExpression();
                    Expect(")");
                    return inner;
                }
                if (c == '\'')
                    return ParseString();
                if (char.IsDigit(c))
                    return ParseNumber();
                if (c == '#')
                {
                    _pos++;
                    var name = ParseIdentifier();
                    // Only #root is built in; #this is looked up as an ordinary variable and
                    // throws unless the dictionary holds it, whereas Spring.NET binds it to the
                    // current context object.
                    if (name == "root") return _root;
                    if (_variables == null || !_variables.Contains(name))
                        throw Error("unknown variable #" + name);
                    return _variables[name];
                }
                var identifier = ParseIdentifier();
                switch (identifier)
                {
                    case "true": return true;
                    case "false": return false;
                    case "null": return null;
                    case "T":
                        Expect("(");
                        var start = _pos;
                        while (_pos < _text.Length && _text[_pos] != ')') _pos++;
                        var typeName = _text.Substring(start, _pos - start).Trim();
                        Expect(")");
                        return new TypeReference(TypeRegistry.ResolveType(typeName));
                }
                return Member(_root, identifier);
            }

            private object ParsePostfix(object target)
            {
                while (true)
                {
                    if (Accept("."))
                        target = Member(target, ParseIdentifier());
                    else if (Accept("["))
                        target = Index(target, ParseArguments("]"));
                    else
                        return target;
                }
            }

            private object Member(object target, string name)
            {
                SkipSpaces();
                if (_pos < _text.Length && _text[_pos] == '(')
                {
                    _pos++;
                    return Invoke(target, name, ParseArguments(")"));
                }
                Type type;
                object instance;
                Split(target, out type, out instance);
                var flags = BindingFlags.Public | BindingFlags.Static | (instance != null ? BindingFlags.Instance : 0);
                var property = type.GetProperty(name, flags);
                if (property != null && property.GetIndexParameters().Length == 0)
                    return property.GetValue(property.GetGetMethod().IsStatic ? null : instance, null);
                var field = type.GetField(name, flags);
                if (field != null)
                    return field.GetValue(field.IsStatic ? null : instance);
                throw Error("no property '" + name + "' on " + type.Name);
            }

            private object Invoke(object target, string name, object[] args)
            {
                Type type;
                object instance;
                Split(target, out type, out instance);
                var flags = BindingFlags.Public | BindingFlags.Static | (instance != null ? BindingFlags.Instance : 0);
                var candidates = type.GetMethods(flags).Where(m => m.Name == name).Cast<MethodBase>();
                var method = (MethodInfo)SelectOverload(candidates, args, "method '" + name + "'");
                return method.Invoke(method.IsStatic ? null : instance, ConvertArguments(method, args));
            }

            private object Index(object target, object[] args)
            {
                if (target is IDictionary dictionary && args.Length == 1)
                    return dictionary.Contains(args[0]) ? dictionary[args[0]] : null;
                if (target is IList list && args.Length == 1)
                    return list[Convert.ToInt32(args[0], CultureInfo.InvariantCulture)];
                if (target == null)
                    throw Error("indexer on null");
                var getters = target.GetType().GetProperties().Where(p => p.GetIndexParameters().Length > 0).Select(p => (MethodBase)p.GetGetMethod());
                var getter = (MethodInfo)SelectOverload(getters, args, "indexer");
                return getter.Invoke(target, ConvertArguments(getter, args));
            }

            private object[] ParseArguments(string closing)
            {
                var args = new List<object>();
                if (Accept(closing))
                    return args.ToArray();
                do
                {
                    args.Add(ParseExpression());
                } while (Accept(","));
                Expect(closing);
                return args.ToArray();
            }

            private object ParseString()
            {
                _pos++;
                var result = new System.Text.StringBuilder();
                while (true)
                {
                    if (_pos >= _text.Length)
                        throw Error("unterminated string");
                    var c = _text[_pos++];
                    if (c == '\'')
                    {
                        if (_pos < _text.Length && _text[_pos] == '\'')
                        {
                            result.Append('\'');
                            _pos++;
                            continue;
                        }
                        return result.ToString();
                    }
                    result.Append(c);
                }
            }

            /// <summary>
            /// Only decimal digits with an optional fraction and m suffix are read; Spring.NET also
            /// accepts hexadecimal (0x7FFFFFFF) and exponent (6.0221415E+23) literals, which here
            /// stop after the leading digits and then fail in ExpectEnd.
            /// </summary>
            private object ParseNumber()
            {
                var start = _pos;
                while (_pos < _text.Length && char.IsDigit(_text[_pos])) _pos++;
                var isReal = _pos + 1 < _text.Length && _text[_pos] == '.' && char.IsDigit(_text[_pos + 1]);
                if (isReal)
                {
                    _pos++;
                    while (_pos < _text.Length && char.IsDigit(_text[_pos])) _pos++;
                }
                var number = _text.Substring(start, _pos - start);
                if (_pos < _text.Length && (_text[_pos] == 'm' || _text[_pos] == 'M'))
                {
                    _pos++;
                    return decimal.Parse(number, CultureInfo.InvariantCulture);
                }
                if (isReal)
                    return double.Parse(number, CultureInfo.InvariantCulture);
                int asInt;
                if (int.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out asInt))
                    return asInt;
                return long.Parse(number, CultureInfo.InvariantCulture);
            }

            private string ParseIdentifier()
            {
                SkipSpaces();
                var start = _pos;
                while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_')) _pos++;
                if (start == _pos)
                    throw Error("identifier expected");
                return _text.Substring(start, _pos - start);
            }

            private bool Accept(string token)
            {
                SkipSpaces();
                if (string.CompareOrdinal(_text, _pos, token, 0, token.Length) != 0)
                    return false;
                // "<" must not take the first half of "<=", and "!" not that of "!=".
                if (token.Length == 1 && "<>!=".IndexOf(token[0]) >= 0 && _pos + 1 < _text.Length && _text[_pos + 1] == '=')
                    return false;
                _pos += token.Length;
                return true;
            }

            private bool AcceptWord(string word)
            {
                SkipSpaces();
                var end = _pos + word.Length;
                if (end > _text.Length || string.Compare(_text, _pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
                    return false;
                if (end < _text.Length && (char.IsLetterOrDigit(_text[end]) || _text[end] == '_'))
                    return false;
                _pos = end;
                return true;
            }

            private void Expect(string token)
            {
                if (!Accept(token))
                    throw Error("'" + token + "' expected");
            }

            private void SkipSpaces()
            {
                while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos])) _pos++;
            }

            /// <summary>
            /// Every parse and lookup error in this stub is an InvalidOperationException carrying
            /// the text and position, not one of the exception types Spring.NET throws.
            /// </summary>
            private Exception Error(string message)
            {
                return new InvalidOperationException("Expression '" + _text + "' at " + _pos + ": " + message);
            }

            private void Split(object target, out Type type, out object instance)
            {
                if (target is TypeReference typeReference)
                {
                    type = typeReference.Type;
                    instance = null;
                    return;
                }
                if (target == null)
                    throw Error("member access on null");
                type = target.GetType();
                instance = target;
            }
        }

        private sealed class TypeReference
        {
            public TypeReference(Type type)
            {
                Type = type;
            }

            public Type Type { get; }
        }

        #region Values

        private static bool ToBool(object value)
        {
            if (value is bool b)
                return b;
            throw new InvalidOperationException("Boolean expected, got " + (value ?? "null"));
        }

        /// <summary>
        /// Numeric operands are brought to a common type: decimal if either is decimal (or
        /// converts to it), else double, else long, else int. A string operand of + concatenates.
        /// </summary>
        private static object Arithmetic(char op, object left, object right)
        {
            if (op == '+' && (left is string || right is string))
                return Convert.ToString(left, CultureInfo.InvariantCulture) + Convert.ToString(right, CultureInfo.InvariantCulture);
            var kind = CommonKind(left, right);
            switch (kind)
            {
                case TypeCode.Decimal:
                {
                    decimal a = ToDecimal(left), b = ToDecimal(right);
                    switch (op) { case '+': return a + b; case '-': return a - b; case '*': return a * b; case '/': return a / b; default: return a % b; }
                }
                case TypeCode.Double:
                {
                    double a = Convert.ToDouble(left, CultureInfo.InvariantCulture), b = Convert.ToDouble(right, CultureInfo.InvariantCulture);
                    switch (op) { case '+': return a + b; case '-': return a - b; case '*': return a * b; case '/': return a / b; default: return a % b; }
                }
                case TypeCode.Int64:
                {
                    long a = Convert.ToInt64(left, CultureInfo.InvariantCulture), b = Convert.ToInt64(right, CultureInfo.InvariantCulture);
                    switch (op) { case '+': return a + b; case '-': return a - b; case '*': return a * b; case '/': return a / b; default: return a % b; }
                }
                default:
                {
                    int a = Convert.ToInt32(left, CultureInfo.InvariantCulture), b = Convert.ToInt32(right, CultureInfo.InvariantCulture);
                    switch (op) { case '+': return a + b; case '-': return a - b; case '*': return a * b; case '/': return a / b; default: return a % b; }
                }
            }
        }

        private static object Compare(string op, object left, object right)
        {
            int order;
            if (IsNumeric(left) && IsNumeric(right))
            {
                var kind = CommonKind(left, right);
                order = kind == TypeCode.Decimal ? ToDecimal(left).CompareTo(ToDecimal(right))
                    : kind == TypeCode.Double ? Convert.ToDouble(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(right, CultureInfo.InvariantCulture))
                    : Convert.ToInt64(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToInt64(right, CultureInfo.InvariantCulture));
            }
            else if (op == "==" || op == "!=")
            {
                var equal = Equals(left, right);
                return op == "==" ? equal : !equal;
            }
            else if (left is IComparable comparable && right != null && left.GetType() == right.GetType())
            {
                order = comparable.CompareTo(right);
            }
            else
            {
                throw new InvalidOperationException("Cannot compare " + (left ?? "null") + " with " + (right ?? "null"));
            }
            switch (op)
            {
                case "==": return order == 0;
                case "!=": return order != 0;
                case "<": return order < 0;
                case "<=": return order <= 0;
                case ">": return order > 0;
                default: return order >= 0;
            }
        }

        private static bool IsNumeric(object value)
        {
            return value is int || value is long || value is double || value is decimal || ImplicitToDecimal(value?.GetType()) != null;
        }

        private static TypeCode CommonKind(object left, object right)
        {
            if (!IsNumeric(left) || !IsNumeric(right))
                throw new InvalidOperationException("Numbers expected, got " + (left ?? "null") + " and " + (right ?? "null"));
            if (left is decimal || right is decimal || !(left is IConvertible) || !(right is IConvertible))
                return TypeCode.Decimal;
            if (left is double || right is double)
                return TypeCode.Double;
            if (left is long || right is long)
                return TypeCode.Int64;
            return TypeCode.Int32;
        }

        private static decimal ToDecimal(object value)
        {
            var implicitOperator = ImplicitToDecimal(value.GetType());
            return implicitOperator != null ? (decimal)implicitOperator.Invoke(null, new[] { value }) : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        private static MethodInfo ImplicitToDecimal(Type type)
        {
            if (type == null || type.IsPrimitive || type == typeof(decimal))
                return null;
            return type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == typeof(decimal) && m.GetParameters()[0].ParameterType == type);
        }

        #endregion

        #region Overloads

        private static MethodBase SelectOverload(IEnumerable<MethodBase> candidates, object[] args, string what)
        {
            MethodBase best = null;
            var bestCost = int.MaxValue;
            foreach (var candidate in candidates)
            {
                var parameters = candidate.GetParameters();
                if (parameters.Length != args.Length)
                    continue;
                var cost = 0;
                for (var i = 0; i < args.Length && cost != int.MaxValue; i++)
                {
                    var argCost = ConversionCost(args[i], parameters[i].ParameterType);
                    cost = argCost == int.MaxValue ? int.MaxValue : cost + argCost;
                }
                if (cost < bestCost)
                {
                    best = candidate;
                    bestCost = cost;
                }
            }
            if (best == null)
                throw new InvalidOperationException("No " + what + " takes (" + string.Join(", ", args.Select(a => a?.GetType().Name ?? "null")) + ")");
            return best;
        }

        private static readonly Type[] NumericWidening = { typeof(int), typeof(long), typeof(decimal), typeof(double) };

        /// <summary>
        /// 0 for the exact type, more for a widening or user-defined conversion, MaxValue for none.
        /// </summary>
        private static int ConversionCost(object arg, Type parameterType)
        {
            if (arg == null)
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null ? 1 : int.MaxValue;
            var argType = arg.GetType();
            var target = Nullable.GetUnderlyingType(parameterType) ?? parameterType;
            if (argType == target)
                return 0;
            if (target.IsAssignableFrom(argType))
                return target == typeof(object) ? 10 : 1;
            int from = Array.IndexOf(NumericWidening, argType), to = Array.IndexOf(NumericWidening, target);
            if (from >= 0 && to > from)
                return 1 + to - from;
            if (target == typeof(decimal) && ImplicitToDecimal(argType) != null)
                return 5;
            if (target == typeof(decimal) && argType == typeof(double))
                return 8; // a real literal such as 1.5 also fits a decimal parameter

            return int.MaxValue;
        }

        private static object[] ConvertArguments(MethodInfo method, object[] args)
        {
            var parameters = method.GetParameters();
            var result = new object[args.Length];
            for (var i = 0; i < args.Length; i++)
            {
                var target = Nullable.GetUnderlyingType(parameters[i].ParameterType) ?? parameters[i].ParameterType;
                var arg = args[i];
                if (arg == null || target.IsInstanceOfType(arg))
                    result[i] = arg;
                else if (target == typeof(decimal))
                    result[i] = ToDecimal(arg);
                else
                    result[i] = Convert.ChangeType(arg, target, CultureInfo.InvariantCulture);
            }
            return result;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Tools.SpringExpressions;
using Core.Tools.Text;

namespace Examples
{
    // template "<template>" [name=value]...: expands {$"name":format} parameters, {#'expression'#} expressions
    // (reaching the parameters as _P['name']) and ^?^...^/?^ optional sections; a value that reads as an
    // invariant number is passed as a decimal.
    static class CoreTemplate
    {
        private class Context : BaseSpringExpressionWithParamsEvaluationRootContext
        {
            public Context(IDictionary<string, object> parameters) : base(parameters) { }
        }

        public static int Run(string[] args)
        {
            var parameters = new Dictionary<string, object>();
            for (int i = 1; i < args.Length; i++)
            {
                var pair = args[i].Split(new[] { '=' }, 2);
                decimal number;
                parameters[pair[0]] = decimal.TryParse(pair[1], NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? (object)number : pair[1];
            }
            Console.WriteLine(TextTools.FormatStringWithNamedParameters(args[0], parameters, p => new Context(p)));
            return 0;
        }
    }
}

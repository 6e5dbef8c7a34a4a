/*
 * Evaluates a Spring expression against a root context and turns the result into text. Any
 * failure, an AbortExpressionEvaluationException included, gives false and a null result.
 */
using System;
using System.Collections;
using Core.Types;
using Spring.Expressions;

namespace Core.Tools.SpringExpressions
{
    public static class SpringExpressionEvalHelper
    {
        public static bool TryEvaluateAsString([NotNull] string expression, [CanBeNull] out string result, [CanBeNull] object rootContext, [CanBeNull] IDictionary variables)
        {
            try
            {
                result = SpringExpressionEvaluationResultInterpreter.InterpretResultAsString(ExpressionEvaluator.GetValue(rootContext, expression, variables));
                return true;
            }
            catch (Exception ex)
            {
                Log.Instance.LogWarning("SpringExpressionEvalHelper: Evaluation of '{0}' failed: {1}", expression, ex.Message);
                result = null;
                return false;
            }
        }
    }
}

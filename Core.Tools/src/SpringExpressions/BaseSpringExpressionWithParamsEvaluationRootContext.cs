/*
 * Extends the base root context with _P, which wraps the constructor's parameter dictionary in a
 * SpringExpressionParametersContext built once and never replaced.
 */
using System.Collections.Generic;
using Core.Types;

namespace Core.Tools.SpringExpressions
{
	public abstract class BaseSpringExpressionWithParamsEvaluationRootContext : BaseSpringExpressionEvaluationRootContext, ISpringExpressionWithParamsEvaluationRootContext
	{
		protected BaseSpringExpressionWithParamsEvaluationRootContext([NotNull] IDictionary<string, object> parameters)
		{
			_P = new SpringExpressionParametersContext(parameters);
		}

		public SpringExpressionParametersContext _P { get; }
	}
}

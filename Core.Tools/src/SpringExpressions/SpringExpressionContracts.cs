/*
 * What an expression can reach from its root object, and the application version source that
 * Tech.AppVersionAtLeast asks RootContainer for.
 */
using System;
using System.Collections.Generic;

namespace Core.Tools.SpringExpressions
{
    public interface ISpringExpressionEvaluationRootContext
    {
        SpringExpressionMathContext Math { get; }
        SpringExpressionNumericConversionContext To { get; }
        SpringExpressionStringToolsContext StringTools { get; }
        SpringExpressionTechnicalContext Tech { get; }
        Random Random { get; }
        Dictionary<string, object> _T { get; }
        object Nvl(object value, object defaultValue);
    }

    public interface ISpringExpressionWithParamsEvaluationRootContext : ISpringExpressionEvaluationRootContext
    {
        SpringExpressionParametersContext _P { get; }
    }

    public interface ISpringExpressionTechnicalContextApplicationVersionProvider
    {
        Version GetApplicationVersion();
    }
}

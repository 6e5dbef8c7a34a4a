/*
 * Abstract base for evaluation root objects: construction first calls InitializeIfNeeded on the
 * singleton SpringExpressionCommonTypesRegisterer, then exposes the shared Math, To, StringTools
 * and Tech helper contexts. It also offers Nvl, which returns defaultValue only when value is
 * null, and two per-instance members built lazily.
 */
using System;
using System.Collections.Generic;
using Core.Types;

namespace Core.Tools.SpringExpressions
{
	[PublicAPI]
	[UsedImplicitly]
	public abstract class BaseSpringExpressionEvaluationRootContext : ISpringExpressionEvaluationRootContext
	{
		private Dictionary<string, object> _tempValuesDictionary;
		private Random _random;

		protected BaseSpringExpressionEvaluationRootContext()
		{
			Singleton<SpringExpressionCommonTypesRegisterer>.Instance.InitializeIfNeeded();

			Math = SpringExpressionMathContext.Instance;
			To = SpringExpressionNumericConversionContext.Instance;
			StringTools = SpringExpressionStringToolsContext.Instance;
			Tech = SpringExpressionTechnicalContext.Instance;
		}

		/// <summary>
		/// Random here and _T below are each created on first read and then reused for the rest of
		/// this context's lifetime.
		/// </summary>
		public Random Random => _random ?? (_random = new Random());

		public object Nvl(object value, object defaultValue)
		{
			return value ?? defaultValue;
		}

		public Dictionary<string, object> _T => _tempValuesDictionary ?? (_tempValuesDictionary = new Dictionary<string, object>());

		public SpringExpressionMathContext Math { get; private set; }
		public SpringExpressionNumericConversionContext To { get; private set; }
		public SpringExpressionStringToolsContext StringTools { get; private set; }
		public SpringExpressionTechnicalContext Tech { get; private set; }
	}
}

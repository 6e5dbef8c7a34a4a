/*
 * The registration-builder steps that RootContainer's registration classes chain: optional
 * constructor parameters and the RootContainer.Options flags.
 */
using Autofac;
using Autofac.Builder;
using Autofac.Core;

namespace Core.Types
{
    internal static class RegistrationBuilderExtensions
    {
        /// <summary>
        /// Adds the parameters only when there are any, and returns the same builder.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TReflectionActivatorData, TStyle> WithOptionalParameters<TLimit, TReflectionActivatorData, TStyle>(
            this IRegistrationBuilder<TLimit, TReflectionActivatorData, TStyle> registration, Parameter[] parameters)
            where TReflectionActivatorData : ReflectionActivatorData
        {
            if (parameters != null && parameters.Length > 0)
                registration.WithParameters(parameters);
            return registration;
        }

        /// <summary>
        /// With PreserveExistingDefaults an earlier registration of the same service stays the default.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TStyle> ApplyOptions<TLimit, TActivatorData, TStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration, RootContainer.Options options)
            where TStyle : SingleRegistrationStyle
        {
            if ((options & RootContainer.Options.PreserveExistingDefaults) != 0)
                registration.PreserveExistingDefaults();
            return registration;
        }
    }
}

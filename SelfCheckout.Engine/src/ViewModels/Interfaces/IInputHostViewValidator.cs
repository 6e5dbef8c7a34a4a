/*
 * Validates an input object, outputting a multilingual error message through the out parameter.
 */
using Core.Resources;

namespace SelfCheckout.Engine.ViewModels.Interfaces
{
    public interface IInputHostViewValidator
    {
        bool Validate(object input, out IMultiLangString errorMessage);
    }
}

namespace Midetia.TextMarkupLanguage.ObjectModel
{
    /// <summary>
    /// What a factory made of a command: a product, no such command, or the command with bad parameters.
    /// </summary>
    internal enum FactoryProductionResult
    {
        Ok,
        NotFound,
        FoundButError
    }
}

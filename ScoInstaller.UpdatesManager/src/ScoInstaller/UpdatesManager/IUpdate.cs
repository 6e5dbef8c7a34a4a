/*
 * Contract for a numbered update step that edits configuration using the shared context.
 */
using ScoInstaller.UpdatesManager.Entities;

namespace ScoInstaller.UpdatesManager
{
    interface IUpdate
    {
        void Execute(UpdateContext context);
    }
}

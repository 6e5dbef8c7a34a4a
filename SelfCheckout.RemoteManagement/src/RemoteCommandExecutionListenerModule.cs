/*
 * Exposes PUT endpoints under /sco-remote-management/v1/commands/ that bind the request body to a
 * CommandExecutionRequest, build a CommandExecutionContext from the route's commandId and the
 * body's operator id, and await the injected ICommandExecutionService. The awaited result is
 * written as JSON through RemoteCommandExecutionResponseSerializer with status 200. Both routes
 * pass the same fixed CommandExecutorContext values.
 */
using Nancy;
using Nancy.ModelBinding;
using SelfCheckout.RemoteManagement.Interfaces;
using SelfCheckout.RemoteManagement.Interfaces.Entities;

namespace SelfCheckout.RemoteManagement {
    public class RemoteCommandExecutionListenerModule : NancyModule {

        public RemoteCommandExecutionListenerModule(ICommandExecutionService commandExecutionService) : base("/sco-remote-management/v1/commands/") {
            // This is the plain command route. It passes null as the PosAction response, so only
            // the operator id from the bound identity comes from the body.
            Put["command/{commandId}", true] = async (parameters, token) => {
                var request = this.Bind<CommandExecutionRequest>();
                var jsonResponse = new Nancy.Responses.JsonResponse(
                    await commandExecutionService.ExecuteCommand(new CommandExecutionContext(parameters.commandId, new CommandExecutorContext("99", "9999999"), null, request.Identity.PosOperatorId)),
                    new RemoteCommandExecutionResponseSerializer()
                );
                // The status is set to 200 explicitly. Exceptions thrown by ExecuteCommand are not
                // caught in this handler.
                jsonResponse.StatusCode = HttpStatusCode.OK;
                return jsonResponse;
            };

            // This route follows the same flow as the plain route but forwards
            // request.PosActionResponse from the body. The posActionId route segment is not read
            // by the handler.
            Put["command/{commandId}/PosAction/{posActionId}", true] = async (parameters, token) => {
                var request = this.Bind<CommandExecutionRequest>();
                var jsonResponse = new Nancy.Responses.JsonResponse(
                    await commandExecutionService.ExecuteCommand(new CommandExecutionContext(parameters.commandId, new CommandExecutorContext("99", "9999999"), request.PosActionResponse, request.Identity.PosOperatorId)),
                    new RemoteCommandExecutionResponseSerializer()
                );
                jsonResponse.StatusCode = HttpStatusCode.OK;
                return jsonResponse;
            };
        }
    }
}

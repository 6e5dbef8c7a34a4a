/*
 * Contracts for customer detection: a detection service is an observable source of camera events,
 * a REST service answers detection requests, and a factory with a ServiceId builds a service from
 * XML configuration.
 */
using System.Reactive.Linq;
using System.Xml.Linq;
using SelfCheckout.SecurityCamera.Events;

namespace SelfCheckout.SecurityCamera.Interfaces
{
    internal interface ICustomerDetectionService : System.IObservable<SecurityCameraEvent>
    {
    }

    internal interface ICustomerDetectionRestService
    {
        CustomerDetectionResponse RequestCustomerDetection(CustomerDetectionRequest customerDetectionRequest);
    }

    internal interface ICustomerDetectionServiceFactory
    {
        string ServiceId { get; }

        ICustomerDetectionService Create(XElement config);
    }
}

/*
 * Multimedia resource yielding a WPF ImageSource, which may be null; it is disposable.
 */
using System;
using System.Windows.Media;
using Core.Types;

namespace SelfCheckout.Engine.ResourceManagement.Interfaces
{
    public interface IImageResource : IMultimediaResource, IDisposable
    {
        [CanBeNull]
        ImageSource GetImage();
    }
}

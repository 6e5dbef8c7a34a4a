/*
 * Marks a screen that can be reached by name through INavigationService.NavigateTo(name); the
 * registrations key the screen under this name.
 */
using System;

namespace SelfCheckout.Engine.ViewModels.Tools
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class NavigationTargetAttribute : Attribute
    {
        public string Name { get; }

        public NavigationTargetAttribute(string name)
        {
            Name = name;
        }
    }
}

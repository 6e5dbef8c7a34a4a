[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SelfCheckout.Engine.Tests")]

using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Core.Data.Tests")]

// The read-only list of Core.Containers is the list type of this library.
global using Core.Containers;
using System.Runtime.CompilerServices;

// The parser and the builder are internal; the example command and the tests drive them.
[assembly: InternalsVisibleTo("Examples")]
[assembly: InternalsVisibleTo("Core.Data.Tests")]

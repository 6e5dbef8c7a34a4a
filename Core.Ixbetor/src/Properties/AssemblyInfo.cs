using System.Runtime.CompilerServices;

// NextScheduleRunTimeProvider is internal; the example command and the tests drive it.
[assembly: InternalsVisibleTo("Examples")]
[assembly: InternalsVisibleTo("Core.Data.Tests")]

// Lets the test project reach the campaign engine's data-access classes (the treatment requests).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Welbeza.Tests")]

// Lets the test project reach the object manager's internal rules (the search Parser).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Welbeza.Tests")]

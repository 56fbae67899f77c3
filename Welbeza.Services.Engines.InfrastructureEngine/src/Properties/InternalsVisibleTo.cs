using System.Runtime.CompilerServices;

// The tests check the sign-in rules of SessionManagerInterfaceClass directly.
[assembly: InternalsVisibleTo("Welbeza.Tests")]

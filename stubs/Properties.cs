// The player and the tests reach the stand-ins' internals (component lookup without adding).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

/*
 * Namespaces that using lines name and that hold nothing the scripts use.
 */
namespace AssemblyCSharp { }
namespace TypeExtensions { }

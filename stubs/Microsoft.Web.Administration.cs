// Stand-in for Microsoft.Web.Administration, the IIS management library that comes with IIS on
// Windows and that no package registry here serves. VelteLor/returnValue.cs names this
// namespace in a using-directive and calls none of its members, so only the namespace is declared.
namespace Microsoft.Web.Administration
{
}

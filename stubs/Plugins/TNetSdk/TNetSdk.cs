// Stand-in for the TNetSdk networking SDK: the game only imports its namespace and uses no type of it.
namespace TNetSdk
{
}

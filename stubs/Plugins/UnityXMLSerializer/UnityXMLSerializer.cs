// Stand-in for the UnityXMLSerializer library: the game only imports its namespace and uses no type of it.
namespace UnityXMLSerializer
{
}

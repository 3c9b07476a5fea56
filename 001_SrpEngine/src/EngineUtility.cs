/*
 * Declares EngineUtility, a class with no members.
 */
namespace SrpEngine
{
    public class EngineUtility
    {

    }
}

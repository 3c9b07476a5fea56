/*
 * The Nirvana name of SrpEngine.Singleton<T>: both names give the same lazy process-wide instance of T.
 */
namespace Nirvana
{
    public class Singleton<T> : SrpEngine.Singleton<T> where T : class, new()
    {
    }
}

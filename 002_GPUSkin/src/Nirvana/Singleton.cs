/*
 * Lazy process-wide instance of T: the first Instance read creates it through its parameterless
 * constructor, and every later read returns that same object.
 */
namespace Nirvana
{
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }
}

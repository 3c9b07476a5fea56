/*
 * Creates one shared T through its parameterless constructor on first Instance access, then
 * returns that same object every time after.
 */
namespace SrpEngine
{
    public class Singleton<T> where T : class, new()
    {
        private static T instancce;

        public static T Instance
        {
            get
            {
                if (instancce == null)
                {
                    instancce = new T();
                }

                return instancce;
            }
        }
    }
}

/*
 * Contract with InVisible and OutVisible callbacks for changes in visibility.
 */
namespace SrpEngine.Modules
{
    public interface ICulling
    {
        void InVisible();

        void OutVisible();
    }
}

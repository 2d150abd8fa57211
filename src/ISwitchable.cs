/*
 * A contract for objects that take on a state passed in as an untyped object.
 */
namespace ATEM_presentation
{
    public interface ISwitchable
    {
        void UtilizeState(object state);
    }
}

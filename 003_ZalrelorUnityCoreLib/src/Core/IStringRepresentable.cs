/*
 * Makes ToString part of the interface contract for the types that implement it.
 */
namespace Zalrelor.UnityCoreLib.Core
{
    public interface IStringRepresentable
    {
        string ToString();
    }
}

/*
 * An empty class excluded from code coverage, with no members or behavior.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zalrelor.Sherlock.Debug
{
    [ExcludeFromCodeCoverage]
    public class GameplayExcludes
    {
    }
}

/*
 * Declares the controller exposing game options, taking its options factory through Setup and
 * accepting OptionsData via SetOptions.
 */
using Zalrelor.Sherlock.Game.Model.Options;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Options
{
    public interface IOptionsController : IController
    {
        IOptions options { get; }

        void Setup([NotNull] IOptionsFactory factory);
        
        void SetOptions([NotNull] OptionsData data);
    }
}

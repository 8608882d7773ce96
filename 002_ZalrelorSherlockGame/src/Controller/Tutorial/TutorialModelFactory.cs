/*
 * Turns tutorial step descriptions into ITutorialStep objects in two ways. One overload constructs
 * a TutorialStep straight from text, hint position, arrow, cover holes and an optional trigger.
 * The other resolves an ITutorialStepBuilder from the injected container and replays a
 * TutorialStepData onto it. On that path, the skip flag is applied first, then each piece, then
 * the complete condition, each dispatched by runtime type to the matching builder call.
 */
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.Model.Tutorial.Pieces;
using Zalrelor.Sherlock.Game.Model.Tutorial.CompleteConditions;

using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
    public class TutorialModelFactory : FactoryByDependencyInjection, ITutorialModelFactory
    {
        public TutorialModelFactory([NotNull] IDependencyInjection dependencyInjection)
            : base(dependencyInjection)
        {
        }

        #region ITutorialModelFactory implementation

        public ITutorialStep CreateStep(
            string localizedText,
            TutorialHintPositionData hintPosition,
            TutorialArrowData arrow,
            FillCoverHole[] holes,
            bool isCanSkip,
            ITrigger completeTrigger = null)
        {
            // Bypasses the builder and the container entirely; an omitted completeTrigger is
            // passed on as null.
            return new TutorialStep(localizedText, hintPosition, arrow, holes, isCanSkip, completeTrigger);
        }

        public ITutorialStep CreateStep(TutorialStepData data)
        {
            var builder = this.CreateBuilder();

            // CanSkip is called only for true; a false flag leaves the resolved builder's default
            // in place.
            if (data.isCanSkip)
            {
                builder.CanSkip();
            }

            // Pieces are added in array order. They must be non-null: a null array fails at
            // Length, and a null element falls to the default case, where GetType() throws.
            var pieceCount = data.pieces.Length;
            for (int i = 0; i < pieceCount; i++)
            {
                AddPiece(builder, data.pieces[i]);
            }

            // A null condition adds no completion rule to the builder.
            if (data.completeCondition != null)
            {
                this.AddCompleteCondition(builder, data.completeCondition);
            }

            return builder.CreateStep();
        }

        public ITutorialStepBuilder CreateBuilder()
        {
            return this.Resolve<ITutorialStepBuilder>();
        }

        protected override void DoManagedDispose()
        {
        }

        private void AddPiece(ITutorialStepBuilder builder, ITutorialPiece piece)
        {
            // Each case binds x to its concrete type, so the two AddHighlight calls pick different
            // builder overloads.
            switch (piece)
            {
                case TutorialHighlightUIElement x:
                    builder.AddHighlight(x);
                    break;

                case TutorialHighlightCellBlock x:
                    builder.AddHighlight(x);
                    break;

                case TutorialText x:
                    builder.AddText(x);
                    break;

                // An unknown piece is only logged, and the step is still built without it.
                default:
                    ULog.Error($"Unsupported piece: {piece} (type: {piece.GetType().Name})");
                    break;
            }
        }

        private void AddCompleteCondition(ITutorialStepBuilder builder, ITutorialCompleteCondition condition)
        {
            switch (condition)
            {
                case TutorialCompleteOnUITrigger x:
                    builder.CompleteOnUITrigger(x);
                    break;

                case TutorialCompleteOnFieldIdleTrigger x:
                    builder.CompleteOnFieldIdle(x);
                    break;

                case TutorialCompleteOnSwapTrigger x:
                    builder.CompleteOnSwap(x);
                    break;

                // As with pieces, an unknown condition only logs, and the step completes by
                // whatever the builder does without one.
                default:
                    ULog.Error($"Unsupported complete condition: {condition} (type: {condition.GetType().Name})");
                    break;
            }
        }

        #endregion ITutorialModelFactory implementation
    }
}

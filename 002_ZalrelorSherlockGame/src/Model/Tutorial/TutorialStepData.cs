/*
 * Describes one tutorial step as data: optional step requirements, the pieces to show, whether the
 * step can be skipped, an optional completion condition and whether input stays enabled until the
 * next step. Every shorter constructor chains, directly or through others, into the five-argument
 * one, which alone validates and stores. The chains set different defaults: without requirements
 * isCanSkip becomes false, while requirements given without an explicit flag make it true.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Model.Tutorial.CompleteConditions;
using Zalrelor.Sherlock.Game.Model.Tutorial.Pieces;
using Zalrelor.Sherlock.Game.Model.Tutorial.Requirements;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Tutorial {
    /// <summary>
    /// Данные для шага туториала.
    /// </summary>
    public class TutorialStepData {
        /// <summary>
        /// Null when the step was built without requirements, so readers must check before
        /// iterating.
        /// </summary>
        [CanBeNull]
        public readonly ITutorialStepRequirement[] requirements;
        public readonly ITutorialPiece[] pieces;
        public readonly bool isCanSkip;
        public readonly ITutorialCompleteCondition completeCondition;
        /// <summary>
        /// Set to true only through the full constructor; every shorter overload leaves it false.
        /// </summary>
        public readonly bool isInputEnabledUntilNextStep;

        /// <summary>
        /// Trace: pieces alone go through (pieces, null) and (pieces, false, null) to (null,
        /// pieces, false, null). The result has no requirements, no skip, no completion condition
        /// and input not kept enabled.
        /// </summary>
        public TutorialStepData([NotNull, NotEmpty] ITutorialPiece[] pieces)
            : this(pieces, (ITutorialCompleteCondition) null) {}

        public TutorialStepData(
            [NotNull, NotEmpty] ITutorialPiece[] pieces,
            ITutorialCompleteCondition completeCondition
        ) : this(pieces, false, completeCondition) {}

        public TutorialStepData([NotNull, NotEmpty] ITutorialPiece[] pieces, bool isCanSkip)
            : this(pieces, isCanSkip, (ITutorialCompleteCondition) null) {}

        public TutorialStepData(
            [NotNull, NotEmpty] ITutorialPiece[] pieces,
            bool isCanSkip,
            ITutorialCompleteCondition completeCondition
        ) : this((ITutorialStepRequirement[]) null, pieces, isCanSkip, completeCondition) {}

        /// <summary>
        /// Supplying requirements without a skip flag makes the step skippable.
        /// </summary>
        public TutorialStepData(
            [CanBeNull] ITutorialStepRequirement[] requirements,
            [NotNull, NotEmpty] ITutorialPiece[] pieces
        ) : this(requirements, pieces, true, (ITutorialCompleteCondition) null) {}

        public TutorialStepData(
            [CanBeNull] ITutorialStepRequirement[] requirements,
            [NotNull, NotEmpty] ITutorialPiece[] pieces,
            ITutorialCompleteCondition completeCondition
        ) : this(requirements, pieces, true, completeCondition) {}

        public TutorialStepData(
            [CanBeNull] ITutorialStepRequirement[] requirements,
            [NotNull, NotEmpty] ITutorialPiece[] pieces,
            bool isCanSkip
        ) : this(requirements, pieces, isCanSkip, (ITutorialCompleteCondition) null) {}

        /// <summary>
        /// Only pieces is validated, and it must hold at least one element. Requirements and
        /// completeCondition may be null, and the arrays are stored without copying.
        /// </summary>
        public TutorialStepData(
            [CanBeNull] ITutorialStepRequirement[] requirements,
            [NotNull, NotEmpty] ITutorialPiece[] pieces,
            bool isCanSkip,
            ITutorialCompleteCondition completeCondition,
            bool isInputEnabledUntilNextStep = false
        ) {
            if (pieces == null || pieces.Length == 0) throw new ArgumentNullOrEmptyException(nameof(pieces), pieces);

            this.pieces           = pieces;
            this.requirements     = requirements;
            this.isCanSkip        = isCanSkip;
            this.completeCondition            = completeCondition;
            this.isInputEnabledUntilNextStep  = isInputEnabledUntilNextStep;
        }
        
        public override string ToString() {
            return $"{nameof(TutorialStepData)}{{" +
                   $"{nameof(pieces)}={pieces.GetStringRepresentation()}, " +
                   $"{nameof(requirements)}={requirements.GetStringRepresentation()}, " +
                   $"{nameof(isCanSkip)}+{isCanSkip}, " +
                   $"{nameof(completeCondition)}+{completeCondition.GetDefaultStringRepresentation()}, " +
                   $"{nameof(isInputEnabledUntilNextStep)}+{isInputEnabledUntilNextStep}}}";
        }
    }
}

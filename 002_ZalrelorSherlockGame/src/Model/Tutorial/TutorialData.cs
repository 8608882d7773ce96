/*
 * Describes a whole tutorial: a string id, the requirements that gate it and its ordered steps.
 * Validation happens once, in the string constructor. The enum-based constructor only converts its
 * id to a string before chaining there.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Tutorial.Requirements;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Tutorial {
    /// <summary>
    /// Туториал.
    /// </summary>
    public class TutorialData {
        public readonly string tutorialId;
        public readonly ITutorialRequirement[] requirements;
        public readonly TutorialStepData[] steps;
        
        public TutorialData(
            [NotNull, NotEmpty] string tutorialId,
            [NotNull] ITutorialRequirement[] requirements,
            [NotNull, NotEmpty] TutorialStepData[] steps
        ) {
            // Checks run in the order id, requirements, steps, so when several arguments are bad
            // the first one is reported. Requirements may be an empty array, but steps must have
            // at least one element.
            if (string.IsNullOrEmpty(tutorialId)) throw new ArgumentNullOrEmptyException(nameof(tutorialId), tutorialId);
            if (requirements == null) throw new ArgumentNullException(nameof(requirements));
            if (steps == null || steps.Length == 0) throw new ArgumentNullOrEmptyException(nameof(steps), steps);
            
            this.tutorialId = tutorialId;
            this.steps      = steps;
            this.requirements = requirements;
        }
        
        /// <summary>
        /// The id becomes the enum's ToString text, so for a defined member the tutorialId field
        /// holds that member's name.
        /// </summary>
        public TutorialData(
            Controller.Tutorial.TutorialId tutorialId,
            [NotNull] ITutorialRequirement[] requirements,
            [NotNull] [NotEmpty] TutorialStepData[] steps
        ) : this(tutorialId.ToString(), requirements, steps) {}

        public override string ToString() {
            return "TutorialData{" +
                   "tutorialId=" + tutorialId +
                   ", requirements=" + requirements.GetStringRepresentation() +
                   ", steps=" + steps.GetStringRepresentation() +
                   '}';
        }
    }
}

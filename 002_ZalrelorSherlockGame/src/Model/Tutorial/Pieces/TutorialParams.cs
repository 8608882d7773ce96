/*
 * A tutorial piece with no fields: every TutorialParams equals every other, the hash is the
 * constant 17 and ToString prints an empty brace pair.
 */
namespace Zalrelor.Sherlock.Game.Model.Tutorial.Pieces {
    /// <summary>
    /// Параметры туториала.
    /// </summary>
    public struct TutorialParams : ITutorialPiece {
        public override string ToString() {
            return $"{nameof(TutorialParams)}{{}}";
        }

        public override bool Equals(object obj) {
            return obj is TutorialParams && Equals((TutorialParams) obj);
        }

        public override int GetHashCode() {
            return 17;
        }

        private bool Equals(TutorialParams other) {
            return true;
        }
    }
}

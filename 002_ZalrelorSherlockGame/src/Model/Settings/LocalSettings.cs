/*
 * Model of locally stored settings: a sound flag, a music flag and an array of shown key point
 * values. Each of them is written through SetProperty rather than by direct assignment.
 */
namespace Zalrelor.Sherlock.Game.Model.Settings
{
    public class LocalSettings : Model, ILocalSettings
    {
        private bool _soundEnabled;
        private bool _musicEnabled;
        private ushort[] _showedKeyPoints;

        #region Properties

        public bool isSoundEnabled
        {
            get => _soundEnabled;
            set => this.SetProperty(ref _soundEnabled, value);
        }

        public bool isMusicEnabled
        {
            get => _musicEnabled;
            set => this.SetProperty(ref _musicEnabled, value);
        }

        public ushort[] showedKeyPoints
        {
            get => _showedKeyPoints;
            // The array is stored by reference, so changing its elements in place does not go
            // through SetProperty.
            set => this.SetProperty(ref _showedKeyPoints, value);
        }

        #endregion Properties

        /// <summary>
        /// Only the number of shown key points is printed, and a null array counts as 0.
        /// </summary>
        public override string ToString() => $"LocalSettings{{isSoundEnabled={_soundEnabled.ToString()},isMusicEnabled={_musicEnabled.ToString()},showedKeyPoints={_showedKeyPoints?.Length ?? 0}}}";

        /// <summary>
        /// Disposal leaves every setting as it was.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }
    }
}

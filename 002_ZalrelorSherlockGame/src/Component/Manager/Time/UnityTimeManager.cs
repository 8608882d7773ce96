/*
 * Wraps a time manager in an entity behaviour. Awake builds one from a TimeProvider only if none
 * is set, and timer calls and Update are forwarded to it. Every call goes through a null check, so
 * before Awake or after dispose the methods do nothing and the getters return 0 or the default
 * DateTime.
 */
using System;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Component.Manager.Time
{
    public class UnityTimeManager : DisposableEntityBehaviour, ITimeManager
    {
        [DisposeMode(DisposeModeType.Required)] private ITimeManager _timeManager;

        public long currentTimeMilliseconds => _timeManager?.currentTimeMilliseconds ?? 0;
        public DateTime currentTime => _timeManager?.currentTime ?? default(DateTime);
        /// <summary>
        /// Exposes the inner manager itself, which is null before Awake and after dispose.
        /// </summary>
        public ITimeManager timeManager => _timeManager;

        public void Awake()
        {
            if (_timeManager == null)
            {
                _timeManager = new TimeManager(new TimeProvider());
            }
        }

        public void AddTimer(ITimeUpdatable timer)
        {
            _timeManager?.AddTimer(timer);
        }

        public void Update()
        {
            _timeManager?.Update();
        }

        public void RemoveTimer(ITimeUpdatable timer)
        {
            _timeManager?.RemoveTimer(timer);
        }

        public override string ToString()
        {
            return "UnityTimeManager{}";
        }

        protected override void DoManagedDispose()
        {
            _timeManager?.Dispose();
            _timeManager = null;
        }
    }
}

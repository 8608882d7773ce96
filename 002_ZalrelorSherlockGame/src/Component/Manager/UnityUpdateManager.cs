using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Support.DataStructure;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>
    /// Engine component that calls Update on every registered object once per frame, in the
    /// order of registration. An object registered during a frame starts on the next one; one
    /// cancelled during a frame is not called again.
    /// </summary>
    public class UnityUpdateManager : DisposableEntityBehaviour, IUpdateManager
    {
        private readonly SafeStorage<IUpdatable> _updatables = new SafeStorage<IUpdatable>();

        public void RegisterForUpdate(IUpdatable updatable)
        {
            // A second registration of the same object is ignored, so it is updated once a frame.
            if (updatable != null && !_updatables.Contains(updatable))
                _updatables.Add(updatable);
        }

        public void CancelUpdate(IUpdatable updatable)
        {
            if (updatable != null)
                _updatables.Remove(updatable);
        }

        public void Update()
        {
            _updatables.ForEach(UpdateItem);
        }

        public override string ToString()
        {
            return "UnityUpdateManager{count=" + _updatables.Count + "}";
        }

        protected override void DoManagedDispose()
        {
            _updatables.Clear();
        }

        private static void UpdateItem(IUpdatable updatable)
        {
            updatable.Update();
        }
    }
}

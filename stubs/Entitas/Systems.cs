// Small working replacement of the Entitas ECS (no registry serves it), written from the game's
// callers: the system interfaces, reactive systems and the ordered system lists (Systems, Feature).
using System.Collections.Generic;

namespace Entitas {

    public interface ISystem {
    }

    public interface IInitializeSystem : ISystem {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem {
        void Execute();
    }

    public interface ICleanupSystem : ISystem {
        void Cleanup();
    }

    public interface ITearDownSystem : ISystem {
        void TearDown();
    }

    public interface IReactiveSystem : IExecuteSystem {
        void Activate();
        void Deactivate();
        void Clear();
    }

    /// <summary>
    /// Runs Execute with the collected entities that pass Filter, once something was collected.
    /// The entities stay retained while Execute runs.
    /// </summary>
    public abstract class ReactiveSystem<TEntity> : IReactiveSystem where TEntity : class, IEntity {

        readonly ICollector<TEntity> _collector;
        readonly List<TEntity> _buffer = new List<TEntity>();
        string _toStringCache;

        protected ReactiveSystem(IContext<TEntity> context) {
            _collector = GetTrigger(context);
        }

        protected ReactiveSystem(ICollector<TEntity> collector) {
            _collector = collector;
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> context);

        protected abstract bool Filter(TEntity entity);

        protected abstract void Execute(List<TEntity> entities);

        public void Activate() {
            _collector.Activate();
        }

        public void Deactivate() {
            _collector.Deactivate();
        }

        public void Clear() {
            _collector.ClearCollectedEntities();
        }

        public void Execute() {
            if (_collector.count == 0) {
                return;
            }
            foreach (var entity in _collector.collectedEntities) {
                if (Filter(entity)) {
                    entity.Retain(this);
                    _buffer.Add(entity);
                }
            }
            _collector.ClearCollectedEntities();

            if (_buffer.Count == 0) {
                return;
            }
            try {
                Execute(_buffer);
            } finally {
                foreach (var entity in _buffer) {
                    entity.Release(this);
                }
                _buffer.Clear();
            }
        }

        public override string ToString() {
            return _toStringCache ??= "ReactiveSystem(" + GetType().Name + ")";
        }
    }

    /// <summary>Holds systems and runs each phase over them in the order they were added.</summary>
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem {

        protected readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        protected readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        protected readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        protected readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        /// <summary>Adds the system to every phase it takes part in.</summary>
        public virtual Systems Add(ISystem system) {
            if (system is IInitializeSystem initializeSystem) {
                _initializeSystems.Add(initializeSystem);
            }
            if (system is IExecuteSystem executeSystem) {
                _executeSystems.Add(executeSystem);
            }
            if (system is ICleanupSystem cleanupSystem) {
                _cleanupSystems.Add(cleanupSystem);
            }
            if (system is ITearDownSystem tearDownSystem) {
                _tearDownSystems.Add(tearDownSystem);
            }
            return this;
        }

        public virtual void Initialize() {
            for (int i = 0; i < _initializeSystems.Count; i++) {
                _initializeSystems[i].Initialize();
            }
        }

        public virtual void Execute() {
            for (int i = 0; i < _executeSystems.Count; i++) {
                _executeSystems[i].Execute();
            }
        }

        public virtual void Cleanup() {
            for (int i = 0; i < _cleanupSystems.Count; i++) {
                _cleanupSystems[i].Cleanup();
            }
        }

        public virtual void TearDown() {
            for (int i = 0; i < _tearDownSystems.Count; i++) {
                _tearDownSystems[i].TearDown();
            }
        }

        public void DeactivateReactiveSystems() {
            foreach (var system in _executeSystems) {
                if (system is IReactiveSystem reactiveSystem) {
                    reactiveSystem.Deactivate();
                }
                if (system is Systems nested) {
                    nested.DeactivateReactiveSystems();
                }
            }
        }

        public void ClearReactiveSystems() {
            foreach (var system in _executeSystems) {
                if (system is IReactiveSystem reactiveSystem) {
                    reactiveSystem.Clear();
                }
                if (system is Systems nested) {
                    nested.ClearReactiveSystems();
                }
            }
        }
    }
}

/// <summary>A named group of systems (Entitas places it in the global namespace).</summary>
public class Feature : Entitas.Systems {

    readonly string _name;

    public Feature(string name) {
        _name = name;
    }

    public Feature() {
        _name = GetType().Name;
    }

    public override string ToString() {
        return _name;
    }
}

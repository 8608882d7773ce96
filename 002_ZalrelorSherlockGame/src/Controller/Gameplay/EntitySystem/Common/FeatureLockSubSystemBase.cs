/*
 * Gives lock subsystems a shared check over a list of sibling subsystems, so a flag that one of
 * them would clear stays set while another still reports a lock.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common
{
    public class FeatureLockSubSystemBase<TEntity> : SystemBase
        where TEntity : class, IEntity
    {
        /// <summary>
        /// Stays null until SetAnyOfSubSystems runs; while null, IsAnyLocked returns false.
        /// </summary>
        private IFeatureLockSubSystem<TEntity>[] _anyOfSubSystems = null;

        public void SetAnyOfSubSystems(IFeatureLockSubSystem<TEntity>[] anyOfSubSystems)
        {
            _anyOfSubSystems = anyOfSubSystems;
        }

        protected bool IsAnyLocked(TEntity entity)
        {
            var anyOf = _anyOfSubSystems;
            
            if (anyOf != null)
            {
                // Null entries are skipped; the first sibling that reports a lock ends the scan.
                for (int i = anyOf.Length, j = 0; j < i; j++)
                {
                    IFeatureLockSubSystem<TEntity> sys = anyOf[j];
                    
                    if (sys != null && sys.IsLocked(entity))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}

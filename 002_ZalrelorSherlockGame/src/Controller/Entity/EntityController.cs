/*
 * Keeps a record of entities that should survive scene loads and passes each one on to the object
 * manager given to Setup. Setup must run first: it stores the manager and calls SetupComplete, and
 * DontDestroyOnLoad uses that manager without a null check, so calling it earlier or after
 * disposal throws a NullReferenceException. The list of marked entities is created on the first
 * call and is used only to reject marking the same entity twice.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Entity
{
    public class EntityController : Controller, IEntityController
    {
        //==================================================
        //  Data
        //==================================================
        #region Data

        private List<object> _markedEntities;
        private IObjectManager _objectManager;

        #endregion

        //==================================================
        //  Error constructors
        //==================================================
        #region Error constructors

        protected override LogSection defaultLogSection
        {
            // Gives the base class the Application section as its default log section.
            get { return LogSection.Application; }
        }

        #endregion

        //==================================================
        //  Setup controller
        //==================================================
        #region Setup controller

        public void Setup(IObjectManager objectManager)
        {
            if (objectManager == null)
            {
                throw new ArgumentNullException(nameof(objectManager));
            }

            _objectManager = objectManager;

            SetupComplete();
        }

        #endregion

        //==================================================
        //  Public
        //==================================================
        #region Public

        public void DontDestroyOnLoad(object entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // The list starts out null, so the duplicate check runs only once it exists; Contains
            // compares with the entity's Equals, so two distinct objects that compare equal also
            // count as a duplicate.
            if (_markedEntities != null)
            {
                if (_markedEntities.Contains(entity))
                {
                    throw new ArgumentException("Specified entity has been marked already!", nameof(entity));
                }
            }
            else
            {
                _markedEntities = new List<object>();
            }

            // The entity is recorded before the manager call, so if that call throws, the entity
            // still counts as marked and a retry is rejected as a duplicate.
            _markedEntities.Add(entity);

            // The as cast yields null for an entity that is not a UnityEngine.Object, and that
            // null is what the manager then receives.
            _objectManager.DontDestroyOnLoad(entity as UnityEngine.Object);
        }

        #endregion

        //==================================================
        //  Dispose
        //==================================================
        #region Dispose

        protected override void DoManagedDispose()
        {
            _objectManager = null;
            _markedEntities = null;
        }
        #endregion
    }
}

/*
 * Holds the application's managers and services, which it receives already built and disposes
 * itself: disposal disposes the managers first, then the services, and drops both references. It
 * also carries a run type and a settable dependency-injection reference, and disposal touches
 * neither of these.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Application
{
    public class Application : Model, IApplication
    {
        [DisposeMode(DisposeModeType.Required)]
        private IManagers _managers;

        [DisposeMode(DisposeModeType.Required)]
        private IServices _services;
        
        private ApplicationRunType _runType;

        /// <summary>
        /// Both collaborators are required, so a null argument fails here rather than on first use.
        /// </summary>
        public Application([NotNull] IManagers managers, [NotNull] IServices services)
        {
            if (managers == null)
            {
                throw new ArgumentNullException(nameof(managers));
            }

            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            _managers = managers;
            _services = services;
        }
        
        /// <inhertitdoc></inhertitdoc>
        public IManagers managers => _managers;

        /// <inhertitdoc></inhertitdoc>
        public IServices services => _services;

        /// <inhertitdoc></inhertitdoc>
        public Component.DepencyInjection.IDependencyInjection? depInj { get; set; }
        
        /// <inhertitdoc></inhertitdoc>
        public ApplicationRunType runType
        {
            get => _runType;
            // Unlike the other properties, the run type is written through the base SetProperty
            // helper instead of straight to the field.
            set => this.SetProperty(ref _runType, value);
        }

        /// <inhertitdoc></inhertitdoc>
        public override string ToString()
        {
            // The null-conditional formatting keeps ToString working after disposal, when both
            // fields have been set to null.
            return
                $"Application{{managers={_managers?.ToString() ?? "null"}, services={_services?.ToString() ?? "null"}, runType={_runType}}}";
        }

        protected override void DoManagedDispose()
        {
            // Because the ?. check skips a null reference, a second dispose call does not dispose
            // anything again.
            _managers?.Dispose();
            _managers = null!;

            _services?.Dispose();
            _services = null!;
        }
    }
}

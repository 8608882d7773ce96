/*
 * Declares the bindable application model, with read-only managers and services plus a settable
 * run type and dependency-injection container.
 */
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using System.ComponentModel;

namespace Zalrelor.Sherlock.Game.Model.Application
{
    /// <summary>
    /// Приложение.
    /// </summary>
    public interface IApplication : IBindableModel
    {
        IManagers managers { get; }
        IServices services { get; }
        ApplicationRunType runType { get; set; }

        /// <summary>
        /// Settable, unlike managers and services.
        /// </summary>
        Component.DepencyInjection.IDependencyInjection depInj { get; set; }
    }
}

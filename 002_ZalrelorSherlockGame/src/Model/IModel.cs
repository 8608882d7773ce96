/*
 * Base model: string-representable and disposable, with a nullable, settable parent link.
 */
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Model
{
    public interface IModel : IStringRepresentable, IDisposable
    {
        [CanBeNull]
        IModel parent { get; set; }
    }
}

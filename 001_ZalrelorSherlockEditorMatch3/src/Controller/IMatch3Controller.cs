/*
 * Contract for an editor controller configured by Setup with optional settings, then disposed.
 */
using System;
using Zalrelor.Sherlock.Game.View.Gameplay;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    public interface IMatch3Controller<TSettings> : IDisposable where TSettings : Match3Settings, new()
    {
        void Setup(TSettings settings = null);
    }
}

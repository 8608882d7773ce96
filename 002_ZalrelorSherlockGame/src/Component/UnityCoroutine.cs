/*
 * Wraps a started Unity Coroutine behind ICoroutine and rejects null at construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Unity корутина.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityCoroutine : ICoroutine
    {
        private readonly Coroutine _coroutine;

        public UnityCoroutine([NotNull] Coroutine coroutine)
        {
            _coroutine = coroutine ?? throw new ArgumentNullException("coroutine");
        }

        /// <summary>
        /// Returns the same wrapped instance, so it can be passed back to Unity calls such as
        /// StopCoroutine.
        /// </summary>
        public Coroutine ToCoroutine()
            => _coroutine;
    }
}

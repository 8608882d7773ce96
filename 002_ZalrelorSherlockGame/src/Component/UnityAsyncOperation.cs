/*
 * Adapts a UnityEngine.AsyncOperation to IAsyncOperation by forwarding every property to the
 * wrapped operation, and maps isAllowSceneActivation onto allowSceneActivation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Unity асинхронная операция.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityAsyncOperation : IAsyncOperation
    {
        [NotNull]
        private readonly UnityEngine.AsyncOperation _operation;

        public UnityAsyncOperation([NotNull] UnityEngine.AsyncOperation operation)
        {
            // A null operation throws straight away, so the forwarding properties can dereference
            // the field without checks.
            _operation = operation ?? throw new ArgumentNullException("operation");
        }

        public bool isDone => _operation.isDone;

        public float progress => _operation.progress;

        public int priority
        {
            get => _operation.priority;
            set => _operation.priority = value;
        }

        public bool isAllowSceneActivation
        {
            get => _operation.allowSceneActivation;
            set => _operation.allowSceneActivation = value;
        }
    }
}

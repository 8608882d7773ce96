/*
 * Checks that every singleton binding the game's DependencyInjectionComponent makes can be
 * resolved once the scene's instances are bound. RecordingContainer passes each bind on to a real
 * DependencyContainer and notes the type of each singleton binding. The test then resolves each
 * noted type through reflection and checks that the result is an instance of that type. The calls
 * keep this order: SetupContainers first, then the scene bindings on di.main, then
 * SetupDependencies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Gameplay;

namespace Sherlock.Tests.Component
{
    public class DependencyInjectionTests
    {
        /// <summary>Keeps the type of every singleton binding while the real container does the work.</summary>
        private sealed class RecordingContainer : IDependencyContrainer
        {
            /// <summary>
            /// Types are kept in binding order. A type bound twice appears twice and is resolved
            /// twice.
            /// </summary>
            public readonly List<Type> bound = new List<Type>();
            /// <summary>
            /// Does the actual binding and resolving, so recording changes nothing about what
            /// resolves.
            /// </summary>
            private readonly DependencyContainer _container = new DependencyContainer();

            public IDependencyContrainer BindTo<TInterface, TClass>() where TInterface : class where TClass : class, TInterface
            {
                _container.BindTo<TInterface, TClass>();
                return this;
            }

            public IDependencyContrainer BindTo<T>(T instance) where T : class
            {
                _container.BindTo(instance);
                return this;
            }

            public IDependencyContrainer BindToSelf<T>() where T : class
            {
                _container.BindToSelf<T>();
                return this;
            }

            public IDependencyContrainer BindSingleton<TInterface, TClass>() where TInterface : class where TClass : class, TInterface
            {
                // Recorded under the interface, since that is the type Resolve is later asked for.
                bound.Add(typeof(TInterface));
                _container.BindSingleton<TInterface, TClass>();
                return this;
            }

            public IDependencyContrainer BindSingleton<TClass>() where TClass : class
            {
                bound.Add(typeof(TClass));
                _container.BindSingleton<TClass>();
                return this;
            }

            public bool ContainsBindingFor<T>() where T : class => _container.ContainsBindingFor<T>();

            public T Resolve<T>() where T : class => _container.Resolve<T>();
        }

        /// <summary>
        /// Each component gets a new GameObject of its own, named after the component type.
        /// </summary>
        private static T Add<T>() where T : UnityEngine.Component => new GameObject(typeof(T).Name).AddComponent<T>();

        [Fact]
        public void EverySingletonOfTheGameResolvesWithWhatTheStartBindsFromTheScene()
        {
            var container = new RecordingContainer();
            var di = new DependencyInjectionComponent();
            di.SetupContainers(container);
            // The instances AppInitComponent binds before SetupDependencies.
            di.main.BindTo<IUpdateManager>(Add<UnityUpdateManager>());
            di.main.BindTo<ITimeManager>(Add<UnityTimeManager>());
            di.main.BindTo<IApplicationStateManager>(Add<UnityApplicationStateManager>());
            di.main.BindTo<IGameCamera>(Add<CameraBehaviour>());
            di.main.BindTo<IGameView>(Add<GameView>());
            di.main.BindTo<ICoroutineRunner>(Add<CoroutineRunnerComponent>());
            di.main.BindTo<IAudioManager>(Add<UnityAudioManager>());
            di.main.BindTo<IVideoManager>(Add<UnityVideoManager>());
            di.SetupDependencies();

            // This is the open generic Resolve<T>. MakeGenericMethod closes it over each recorded
            // Type, which is only known at run time.
            var resolve = typeof(IDependencyContrainer).GetMethod(nameof(IDependencyContrainer.Resolve));
            foreach (var type in container.bound)
            {
                // Resolve<T> takes no arguments, hence null. If a resolve throws, reflection wraps
                // the exception in a TargetInvocationException, which fails the test.
                var value = resolve.MakeGenericMethod(type).Invoke(di.main, null);
                // IsInstanceOfType is false for null, so a binding that resolves to nothing fails
                // too. The type name becomes the failure message.
                Assert.True(type.IsInstanceOfType(value), type.Name);
            }

            // Guards against an empty list, for which the loop above would pass without checking
            // anything.
            Assert.Contains(typeof(IApplicationController), container.bound);
        }
    }
}

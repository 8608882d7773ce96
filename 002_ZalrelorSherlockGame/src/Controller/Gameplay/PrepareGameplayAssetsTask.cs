/*
 * Collects the gameplay animation assets the coming level needs and creates one view of each under
 * a temporary game object, so each is instantiated once before play starts. The list holds common
 * animations, extras per element type found in the level, effects for boosters that are selected
 * or owned, combo elements and accumulative bonus effects. Setup must supply the game params
 * before execution, otherwise CheckIsSetupCompletedOrFail fails the task. A coroutine then waits a
 * frame, releases every view to the factory, destroys the container, waits another frame and
 * succeeds. The _isFinished flag, set by OnComplete and DoManagedDispose, stops that coroutine
 * once the task has ended.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core.Callback;
using UnityEngine;
using Asset = Zalrelor.Sherlock.Game.Model.Resources.Asset;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public class PrepareGameplayAssetsTask : GameplayTaskBase
    {
        private IGameParams _gameParams;
        /// <summary>
        /// Views created in DoExecute, kept only until WaitAndComplete hands each back to the view
        /// factory.
        /// </summary>
        private List<IGameObject> _animations = new List<IGameObject>();
        /// <summary>
        /// Parent of every view created in DoExecute; it is destroyed either by WaitAndComplete or
        /// by OnComplete if the coroutine has not done so yet.
        /// </summary>
        private IGameObject _tempGameObject;
        private IObjectManager _objectManager;
        private ICoroutineRunner _coroutineRunner;
        private IGameplayViewFactory _gameplayViewFactory;
        /// <summary>
        /// Checked after each yield in WaitAndComplete, so once the task has completed or been
        /// disposed the coroutine exits instead of touching released or nulled fields.
        /// </summary>
        private bool _isFinished;

        public PrepareGameplayAssetsTask(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] ICoroutineRunner coroutineRunner)
        {
            _objectManager = objectManager ?? throw new ArgumentNullException(nameof(objectManager));
            _gameplayViewFactory = gameplayViewFactory ?? throw new ArgumentNullException(nameof(gameplayViewFactory));
            _coroutineRunner = coroutineRunner ?? throw new ArgumentNullException(nameof(coroutineRunner));
        }

        /// <summary>
        /// Must be called before execution; SetupComplete marks the task ready, which DoExecute
        /// checks first.
        /// </summary>
        public void Setup([NotNull] IGameParams gameParams)
        {
            _gameParams = gameParams ?? throw new ArgumentNullException(nameof(gameParams));

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail()) return;
            // Cleared on each run so a previous completion does not stop this run's coroutine.
            _isFinished = false;

            #region Assets

            #region Animations

            var elements = _gameParams.levelData.elements;
            var elementsCount = elements.Length;
            // Element types already handled, so a type's extra assets are added once however many
            // cells use it. Example: three Crystal elements and one Casket add Crystal's five
            // prefabs and CasketReplace once each, six assets rather than sixteen.
            var elementTypes = new HashSet<ElementType>();

            var assets = new List<IAsset>();

            // Common animations
            AddAsset(assets, GameplayPrefabId.Swap);
            AddAsset(assets, GameplayPrefabId.MoveHint);
            AddAsset(assets, GameplayPrefabId.TurningBonus);
            AddAsset(assets, GameplayPrefabId.RadialExplosion);
            AddAsset(assets, GameplayPrefabId.BonusMoveActivation);
            AddAsset(assets, GameplayPrefabId.RadialExplosionEffect);
            AddAsset(assets, GameplayPrefabId.SuperComboAppearEffect);

            // Elements
            for (var i = 0; i < elementsCount; i++)
            {
                var type = elements[i].type;
                if (elementTypes.Contains(type)) continue;

                elementTypes.Add(type);
                AddAssetsByElementType(assets, type);
            }

            // Boosters
            var activeBoosters = _gameParams.activeBoosters;
            var selectedBoosters = _gameParams.selectedBoosters;

            // Bombs and Moves effects depend only on the player's pre-level selection, while
            // Hammer and Explosive below depend on owned or purchasable inventory.
            AddSelectedAsset(assets, selectedBoosters, BoosterType.Bombs, GameplayPrefabId.BoosterBombsApply);
            AddSelectedAsset(assets, selectedBoosters, BoosterType.Moves, GameplayPrefabId.BoosterMovesApply);
            // Hammer needs two prefabs, its apply animation and its separate effect.
            AddAvailableAsset(assets, activeBoosters, BoosterType.Hammer,
                new GameplayPrefabId[]
                {
                    GameplayPrefabId.BoosterHammerApply,
                    GameplayPrefabId.HammerApplyEffect,
                });
            AddAvailableAsset(assets, activeBoosters, BoosterType.Explosive,
                new GameplayPrefabId[]
                {
                    GameplayPrefabId.BoosterExplosiveApply,
                });

            // Combo
            AddAsset(assets, GameplayPrefabId.RainbowActivationCharge);
            // Combo assets come from Asset.GameplayElement rather than GameplayAnimation, so they
            // are built as element views keyed by combo type.
            AddComboAsset(assets, ComboType.Bomb);
            AddComboAsset(assets, ComboType.Line);
            AddComboAsset(assets, ComboType.Rainbow);
            AddComboAsset(assets, ComboType.Dynamite);

            // Bonus
            var accumulativeBonus = _gameParams.accumulativeBonus;
            // Without an accumulative bonus none of its assets are loaded; the Moves type adds one
            // extra asset ahead of the two common bonus ones.
            if (accumulativeBonus != null)
            {
                if (accumulativeBonus.type == AccumulativeBonusType.Moves)
                {
                    AddAsset(assets, GameplayPrefabId.AccumulativeBonusMoves);
                }

                AddAsset(assets, GameplayPrefabId.AccumulativeBonus);
                AddAsset(assets, GameplayPrefabId.AccumulativeBonusLightning);
            }

            var animations = _animations;
            var gameplayViewFactory = _gameplayViewFactory;

            // One shared container keeps all views together so a single Destroy removes them.
            var tempGameObject = _objectManager.CreateGameObject();
            _tempGameObject = tempGameObject;
            
            var count = assets.Count;
            for (var i = 0; i < count; i++)
            {
                var animation = gameplayViewFactory.GetElementView(assets[i], tempGameObject, Vector3.zero);
                animations.Add(animation);
                // Each view is moved 1000 units below the origin after creation.
                animation.position = new Vector3(0, -1000, 0);
            }

            #endregion

            #endregion

            // Completion is deferred to the coroutine, so the task is still running when DoExecute
            // returns.
            _coroutineRunner.InvokeCoroutine(WaitAndComplete());
        }

        /// <summary>
        /// Only Crystal and Casket contribute assets; the other listed types add nothing, and None
        /// or any unlisted value just logs a warning.
        /// </summary>
        private void AddAssetsByElementType(List<IAsset> assetsList, ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.None:
                    LogWarn($"Unexpected element type: {elementType}");
                    break;

                case ElementType.Crystal:
                    AddAsset(assetsList, GameplayPrefabId.Crystal);
                    AddAsset(assetsList, GameplayPrefabId.ComboGrid);
                    AddAsset(assetsList, GameplayPrefabId.SuperComboApply);
                    AddAsset(assetsList, GameplayPrefabId.LineComboAnimation);
                    AddAsset(assetsList, GameplayPrefabId.SuperComboExplosion);
                    break;

                case ElementType.Casket:
                    AddAsset(assetsList, GameplayPrefabId.CasketReplace);
                    break;

                case ElementType.Combo:
                    break;

                case ElementType.Random:
                    break;

                case ElementType.Glass:
                    break;

                case ElementType.Statuette:
                    break;

                case ElementType.Space:
                    break;

                case ElementType.Chain:
                    break;

                case ElementType.Crate:
                    break;

                case ElementType.Button:
                    break;

                case ElementType.Key:
                    break;

                case ElementType.Ice:
                    break;

                case ElementType.Conveyor:
                    break;

                case ElementType.ConveyorPlate:
                    break;

                case ElementType.Barrier:
                    break;

                case ElementType.Rock:
                    break;

                default:
                    LogWarn($"Unhandled element type: {elementType}");
                    break;
            }
        }

        private void AddComboAsset(List<IAsset> assetList, ComboType comboType)
        {
            assetList.Add(Asset.GameplayElement(comboType));
        }
        
        /// <summary>
        /// Adds the prefab once when the booster appears anywhere in the selection, even if listed
        /// more than once.
        /// </summary>
        private void AddSelectedAsset(List<IAsset> assetsList, IList<BoosterType> selectedBoosters, BoosterType boosterType, GameplayPrefabId prefabId)
        {
            if (selectedBoosters.Contains(boosterType))
            {
                assetsList.Add(GetAsset(prefabId));
            }
        }

        /// <summary>
        /// Scans the inventory for an entry of boosterType that has a positive count or an
        /// available product, adds all prefabIds once and returns. Null entries and entries with
        /// count 0 and no available product are skipped and the scan continues; if no entry
        /// qualifies nothing is added.
        /// </summary>
        private void AddAvailableAsset(List<IAsset> assetsList, IModelList<IInventoryItem<BoosterType, IBoosterProduct>> activeBoosters, BoosterType boosterType, [NotNull] params GameplayPrefabId[] prefabIds)
        {
            var boostersCount = activeBoosters.Count;
            for (var i = 0; i < boostersCount; i++)
            {
                var boosterItem = activeBoosters[i];
                if (boosterItem == null) continue;
                if (boosterItem.item != boosterType) continue;

                if (boosterItem.count > 0 || (boosterItem.product != null && boosterItem.product.isAvailable))
                {
                    var prefabIdsCount = prefabIds.Length;
                    for (var j = 0; j < prefabIdsCount; j++)
                    {
                        assetsList.Add(GetAsset(prefabIds[j]));
                    }
                    return;
                }
            }
        }

        private void AddAsset(List<IAsset> assetList, GameplayPrefabId prefabId)
        {
            assetList.Add(GetAsset(prefabId));
        }

        /// <summary>
        /// Every GameplayPrefabId is wrapped as a gameplay animation asset.
        /// </summary>
        private IAsset GetAsset(GameplayPrefabId prefabId)
        {
            return Asset.GameplayAnimation(prefabId);
        }

        #region Complete / Interrupt

        /// <summary>
        /// The first yield keeps the views alive for one frame before release; the second yield
        /// separates cleanup from Succeed.
        /// </summary>
        private IEnumerator WaitAndComplete()
        {
            yield return null;
            if (_isFinished) yield break;

            var gameplayViewFactory = _gameplayViewFactory;
            var animations = _animations;
            var count = animations.Count;
            for (var i = 0; i < count; i++)
            {
                gameplayViewFactory.ReleaseElementView(animations[i]);
            }

            _objectManager.Destroy(_tempGameObject);
            _tempGameObject = null;

            yield return null;
            if (_isFinished) yield break;

            Succeed();
        }

        protected override void DoInterrupt()
        {
        }

        /// <summary>
        /// Raising the flag stops a pending WaitAndComplete, and the container is destroyed here
        /// when the coroutine has not already done it.
        /// </summary>
        protected override void OnComplete()
        {
            base.OnComplete();
            _isFinished = true;

            if (_tempGameObject != null)
            {
                _objectManager?.Destroy(_tempGameObject);
            }
        }

        #endregion

        #region DoManagedDispose

        /// <summary>
        /// The flag is set first so a coroutine step still pending sees it and exits before using
        /// the fields nulled below.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _isFinished = true;
            _animations = null;
            _gameParams = null;
            _objectManager = null;
            _tempGameObject = null;
            _coroutineRunner = null;
            _gameplayViewFactory = null;
        }

        #endregion

        /// <summary>
        /// callerName is filled by the compiler with the calling member's name and passed to the
        /// log with this class name.
        /// </summary>
        private void LogWarn(string message, [CallerMemberName] string callerName = null)
        {
            LogUtil.Warn(message, nameof(PrepareGameplayAssetsTask), callerName);
        }
    }
}

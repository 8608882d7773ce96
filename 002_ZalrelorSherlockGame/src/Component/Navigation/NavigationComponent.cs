using System.Collections.Generic;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Data.Navigation;
using Zalrelor.Sherlock.Game.View;
using UnityEngine;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Component.Navigation {
    /// <summary>
    /// Runs in edit mode too, so GetPath can be called in the editor.
    /// </summary>
    [ExecuteInEditMode]
    public class NavigationComponent
        : DisposableEntityBehaviour, IIsoNavigationComponent {
        /// <summary>
        /// Минимальный коэфф деления ActorTileMap.
        /// </summary>
        public const int MIN_TILE_DIVIDER = 1;

        /// <summary>
        /// Максимальный коэфф деления ActorTileMap.
        /// </summary>
        public const int MAX_TILE_DIVIDER = 5;

        /// <summary>
        /// Данные для навигации.
        /// </summary>
        [SerializeField]
        [Header("Navigation Data")]
        private NavigationData _data;

        /// <summary>
        /// Простейший поиск пути.
        /// </summary>
        private IPathFinder _pathFinder;

        /// <summary>
        /// Коэффициент деления ActorTileMap.
        /// </summary>
        public int divider => _data.divider;

        /// <inheritdoc />
        public override string ToString() {
            return $"{nameof(NavigationComponent)}{{}}";
        }

        /// <summary>
        /// Возвращает путь между двумя точками используя AStar.
        /// </summary>
        public LinkedList<PathNodeData> GetPath(Vector2 from, Vector2 to) {
            // Without navigation data there is no grid, so no path is returned.
            if (_data == null) {
                return null;
            }

            // World points are scaled into grid cells and floored; with divider 2, x 3.7 becomes
            // cell 7.
            from.x = Mathf.FloorToInt(from.x * _data.divider);
            from.y = Mathf.FloorToInt(from.y * _data.divider);
            to.x = Mathf.FloorToInt(to.x * _data.divider);
            to.y = Mathf.FloorToInt(to.y * _data.divider);

            // The path finder is built lazily from the grid of the current data, and is rebuilt
            // after SetNavigationData swaps the data.
            if (_pathFinder == null) {
                _pathFinder = new AStarPathFinder(_data.grid);
            }

            // Both ends must fall inside the grid, else null is returned without searching.
            if (PositionInGrid(from) && PositionInGrid(to)) {
                return _pathFinder.Search(from, to);
            }

            return null;
        }

        /// <summary>
        /// Устанавливает значения Divider и Grid.
        /// </summary>
        public void SetNavigationData(NavigationData value) {
            _data = value;
            _pathFinder = null;
        }

        protected override void DoManagedDispose() {
            _data = null;
            _pathFinder = null;
        }

        /// <summary>
        /// Grid dimension 0 bounds x and dimension 1 bounds y; a null grid counts as outside.
        /// </summary>
        private bool PositionInGrid(Vector2 position) {
            return _data.grid != null &&
                position.x >= 0f && position.y >= 0f &&
                position.x < _data.grid.GetLength(0) &&
                position.y < _data.grid.GetLength(1);
        }
    }
}

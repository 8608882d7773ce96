/*
 * Runs A* path searches with SettlersEngine's SpatialAStar over a fixed grid of PathNodeData. The
 * search object is built once in the constructor from the given grid.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Data.Navigation;
using UnityEngine;
using Zalrelor.UnityCoreLib.Core.Logger;
using SettlersEngine;

namespace Zalrelor.Sherlock.Game.Component.Navigation {
    public class AStarPathFinder : IPathFinder {
        private readonly SpatialAStar<PathNodeData, UnityEngine.Object> _spatialAStar;

        public AStarPathFinder([NotNull] PathNodeData[,] inGrid) {
            if (inGrid == null) {
                throw new ArgumentNullException(nameof(inGrid));
            }

            _spatialAStar = new SpatialAStar<PathNodeData, UnityEngine.Object>(inGrid);
        }

        public LinkedList<PathNodeData> Search(Vector2 startPoint, Vector2 endPoint) {
            try {
                return _spatialAStar.Search(startPoint, endPoint, null);
            } catch (IndexOutOfRangeException e) {
                ULog.Trace("AStarPathFinder#Search(" + startPoint + ", " + endPoint + ") failed with : " + e);
            }

            return null;
        }
    }
}

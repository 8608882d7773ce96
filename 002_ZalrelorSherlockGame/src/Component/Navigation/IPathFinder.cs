/*
 * Searches a route between two 2D points and returns it as a linked list of path node data.
 */
using Zalrelor.Sherlock.Game.Model.Data.Navigation;
using System.Collections.Generic;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Navigation
{
	public interface IPathFinder
	{
		LinkedList<PathNodeData> Search(Vector2 startPoint, Vector2 endPoint);
	}
}

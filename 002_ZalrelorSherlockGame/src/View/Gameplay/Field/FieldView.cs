/*
 * Game field view. It exposes its layer containers, background and selection view through
 * serialized wrapper fields, maps grid positions to world points and back, and turns pointer and
 * drag events into field coordinates for the assigned handlers. _dragging records whether the drag
 * handler accepted the current drag; a refusal, the end of a drag, or the app going to the
 * background clears it. Awake caches the collider and the sorting group's layer and order, which
 * Show restores after Hide.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Physics;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Field
{
	[RequireComponent(typeof(SortingGroup))]
	public class FieldView : View, IFieldView, IApplicationStateHandler
	{
		[SerializeField]
		Transform _elementPool;
		[SerializeField]
		ViewField _selectionView;
		[SerializeField]
		Transform _elementFallVerticalOffsetTransform;
		[SerializeField]
		FieldElementsContainerField _animationContainer;
		[SerializeField]
		FieldElementsContainerField _structureContainer;
		[SerializeField]
		FieldElementsContainerField _substrateContainer;
		[SerializeField]
		FieldElementsContainerField _mainLayerContainer;
		[SerializeField]
		FieldElementsContainerField _coverContainer;
		[SerializeField]
		FieldBackgroundField _fieldBackground;

		/// <summary>
		/// Stored only for bounds; nothing here derives it from the grid.
		/// </summary>
		Vector2 _size;
		/// <summary>
		/// True between a drag the handler accepted and its cancellation; OnDrag and OnEndDrag
		/// forward only while it is set.
		/// </summary>
		bool    _dragging;

		BoxCollider2D      _boxCollider;
		SortingGroup       _sortingGroup;

		IElementDragHandler _dragHandler;
		IElementDownHandler _downHandler;

		IGameObject _elementPoolGameObject;

		/// <summary>
		/// Captured in Awake from the SortingGroup so Show can undo Hide.
		/// </summary>
		string _defaultSortingLayer;
		int    _defaultSortingOrder;

		public float elementFallVerticalOffset
		{
			get
			{
				return _elementFallVerticalOffsetTransform == null ? 0f : _elementFallVerticalOffsetTransform.position.y;
			}

			set
			{
				if (_elementFallVerticalOffsetTransform != null)
				{
					var curPos = _elementFallVerticalOffsetTransform.position;
					_elementFallVerticalOffsetTransform.position = new Vector3(curPos.x, value, curPos.z);
				}
			}
		}

		public Vector2 size
		{
			get { return _size; }
			set { _size = value; }
		}

		public Rect bounds
		{
			get
			{
				// The rect hangs downward from position, matching the grid's downward-growing y,
				// with position as its upper-left corner.
				return new Rect(position.x, position.y - _size.y, _size.x, _size.y);
			}
		}

		public Vector2 colliderSize
		{
			get { return _boxCollider == null ? Vector2.zero : _boxCollider.size; }
			set
			{
				if (_boxCollider != null)
				{
					_boxCollider.size = value;
				}
			}
		}

		public Vector2 colliderOffset
		{
			get { return _boxCollider == null ? Vector2.zero : _boxCollider.offset; }
			set
			{
				if (_boxCollider != null)
				{
					_boxCollider.offset = value;
				}
			}
		}

		public IElementDownHandler downHandler
		{
			set
			{
				_downHandler = value;
			}

			get
			{
				return _downHandler;
			}
		}

		public IElementDragHandler dragHandler
		{
			get
			{
				return _dragHandler;
			}

			set
			{
				_dragHandler = value;
			}
		}

		public IGameObject elementPool
		{
			get
			{
				if (_elementPoolGameObject != null)
				{
					return _elementPoolGameObject;
				}

				// Stays null while no pool transform is assigned, and is retried on the next
				// access.
				if (_elementPool != null)
				{
					_elementPoolGameObject = new UnityGameObject(_elementPool.gameObject);
				}

				return _elementPoolGameObject;
			}
		}

		public IGameObject animationContainer => _animationContainer?.value?.gameObjectRef;

		public IGameObject structureContainer
		{
			get
			{
				return _structureContainer?.value?.gameObjectRef;
			}
		}

		public IGameObject substrateContainer
		{
			get
			{
				return _substrateContainer?.value?.gameObjectRef;
			}
		}

		public IGameObject mainLayerContainer
		{
			get
			{
				return _mainLayerContainer?.value?.gameObjectRef;
			}
		}

		public IGameObject coverContainer
		{
			get
			{
				return _coverContainer?.value?.gameObjectRef;
			}
		}

		public IFieldBackground background
		{
			get
			{
				return _fieldBackground?.value;
			}
		}

		public IView selectionView
		{
			get
			{
				return _selectionView?.value;
			}
		}

		/// <summary>
		/// A drag still in progress when the app goes to the background is cancelled, so the
		/// handler never waits on a pointer that will not return.
		/// </summary>
		public void OnApplicationBackground()
		{
			var handler = _dragHandler;
			if (handler != null && _dragging)
			{
				handler.OnCancelDrag();
			}

			_dragging = false;
		}

		public void OnApplicationForeground()
		{
		}

		public void StartHandleApplicationState([NotNull] IApplicationStateManager stateManager)
		{
			if (stateManager == null)
			{
				throw new System.ArgumentNullException(nameof(stateManager));
			}

			stateManager.AddStateHandler(this);
		}

		public void FinishHandleApplicationState([NotNull] IApplicationStateManager stateManager)
		{
			if (stateManager == null)
			{
				throw new System.ArgumentNullException(nameof(stateManager));
			}

			stateManager.RemoveStateHandler(this);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			_downHandler?.OnPointerDown(DragPointToField(eventData));
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			var handler = _dragHandler;
			if (handler != null)
			{
				// A second begin while a drag is active first cancels the old one before the
				// handler is asked to start again.
				if (_dragging == false)
				{
					_dragging = true;
				}
				else
				{
					handler.OnCancelDrag();
				}

				if (handler.OnBeginDrag(DragPointToField(eventData)))
				{
					return;
				}
			}

			// Reached when there is no handler or the handler refuses. Clearing pointerDrag stops
			// the EventSystem from sending further drag events for this pointer.
			_dragging                = false;
			eventData.pointerDrag = null;
		}

		public void OnDrag(PointerEventData eventData)
		{
			var handler = _dragHandler;
			if (handler != null && _dragging)
			{
				if (handler.OnDrag(DragPointToField(eventData)))
				{
					return;
				}
			}

			_dragging                = false;
			eventData.pointerDrag = null;
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			var handler = _dragHandler;
			if (handler != null && _dragging)
			{
				// Even a normal end reaches the handler as OnCancelDrag; there is no separate end
				// call.
				handler.OnCancelDrag();
			}

			_dragging                = false;
			eventData.pointerDrag = null;
		}

		public Vector3 InverseTransformPoint(Vector3 value)
		{
			return transform.InverseTransformPoint(value);
		}

		/// <summary>
		/// Returns the world point at a cell's center: with cell size s, cell (2,1) maps to local
		/// (2.5s, -1.5s).
		/// </summary>
		public Vector3 FieldPointToView(Position value)
		{
			var stepSize = GameplayViewSettings.CELL_SIZE;
			var offset   = stepSize / 2;

			return transform.TransformPoint(offset + value.x * stepSize, -offset - value.y * stepSize, 0);
		}

		/// <summary>
		/// Inverts FieldPointToView. Local (2.5s, -1.5s) gives x (2.5s - 0.5s)/s = 2 and y -(-1.5s
		/// + 0.5s)/s = 1.
		/// </summary>
		public Position ViewPointToField(Vector3 value)
		{
			var localPoint = transform.InverseTransformPoint(value);

			var stepSize = GameplayViewSettings.CELL_SIZE;
			var offset   = stepSize / 2;

			localPoint.x -= offset;
			localPoint.y += offset;
			localPoint.y *= -1;
			localPoint.x /= stepSize;
			localPoint.y /= stepSize;

			// Rounds to the nearest center, so any point within half a cell maps to that cell;
			// points off the field give out-of-range positions.
			var point = Vector2Int.RoundToInt(localPoint);

			return new Position(point.x, point.y);
		}

		public void Show()
		{
			_sortingGroup.sortingLayerName = _defaultSortingLayer;
			_sortingGroup.sortingOrder     = _defaultSortingOrder;
		}

		public void Hide()
		{
			// Moves the whole field to that sorting layer at order -1 without touching its
			// children; Show restores the cached values.
			_sortingGroup.sortingLayerName = @"Gameplay - GameBg";
			_sortingGroup.sortingOrder     = -1;
		}

		public Collider2D GetCollider()
		{
			return _boxCollider;
		}

		public override string ToString()
		{
			return "FieldView{name=" + name + "}";
		}

		protected override void DoManagedDispose()
		{
			base.DoManagedDispose();

			_boxCollider            = null;
			_sortingGroup           = null;
			_downHandler            = null;
			_defaultSortingLayer = null;
			_defaultSortingOrder = 0;

			// Cancels an active drag before the handler reference is dropped, so the handler is
			// not left mid-drag.
			if (_dragging)
			{
				_dragging          = false;

				_dragHandler?.OnCancelDrag();
			}

			_dragHandler        = null;

			_selectionView?.Dispose();
			_selectionView = null;

			_elementFallVerticalOffsetTransform = null;

			_structureContainer?.Dispose();
			_structureContainer = null;

			_substrateContainer?.Dispose();
			_substrateContainer = null;

			_mainLayerContainer?.Dispose();
			_mainLayerContainer = null;

			_coverContainer?.Dispose();
			_coverContainer = null;

			_fieldBackground?.Dispose();
			_fieldBackground = null;

			_animationContainer?.Dispose();
			_animationContainer = null;
		}

		/// <summary>
		/// Uses the world position of the current raycast hit, so the result is the nearest cell as
		/// whole numbers in a Vector2.
		/// </summary>
		Vector2 DragPointToField(PointerEventData eventData)
		{
			var worldPosition = eventData.pointerCurrentRaycast.worldPosition;
			var fieldPoint = ViewPointToField(worldPosition);

			return new Vector2(fieldPoint.x, fieldPoint.y);
		}

		void Awake()
		{
			_boxCollider = GetComponent<BoxCollider2D>();
			_sortingGroup = GetComponent<SortingGroup>();
			if (_sortingGroup != null)
			{
				_defaultSortingLayer = _sortingGroup.sortingLayerName;
				_defaultSortingOrder = _sortingGroup.sortingOrder;
			}
		}
	}

	[System.Serializable]
	public class FieldViewField : SerializableField<FieldView, IFieldView>
	{
	}
}

/*
 * Wraps a serialized Unity camera behind IGameCamera, forwarding size queries and coordinate
 * conversions to it. Each forwarding member null-checks the field and returns zero, Vector3.zero
 * or a default Ray instead, so calls after DoManagedDispose clears it don't throw. Active state is
 * read and set on the GameObject, not the camera component.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Camera
{
	public class CameraBehaviour : DisposableEntityBehaviour, IGameCamera
	{
		[SerializeField]
		protected UnityEngine.Camera _camera;

		public bool isSelfActive { get { return this.gameObject.activeSelf; } }
		public bool isActiveInHierarchy { get { return this.gameObject.activeInHierarchy; } }

		/// <summary>
		/// With no camera assigned these sizes read 0, so a ratio a caller computes from them can
		/// divide by zero.
		/// </summary>
		public int pixelWidth { get { return _camera != null ? _camera.pixelWidth : 0; } }
		public int pixelHeight { get { return _camera != null ? _camera.pixelHeight : 0; } }
		public float orthographicSize { get { return _camera != null ? _camera.orthographicSize : 0; } }

		public float aspect { get { return _camera != null ? _camera.aspect : 0; } }

		public UnityEngine.Camera GetCamera()
		{
			return _camera;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return _camera != null ? _camera.ScreenToWorldPoint(position) : Vector3.zero;
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return _camera != null ? _camera.ViewportToWorldPoint(position) : Vector3.zero;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return _camera != null ? _camera.ViewportToScreenPoint(position) : Vector3.zero;
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			return _camera != null ? _camera.ScreenPointToRay(point) : new Ray();
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return _camera != null ? _camera.WorldToScreenPoint(position) : Vector3.zero;
		}

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public override string ToString()
		{
			return $"CameraBehaviour{{name={this.name}}}";
		}

		protected override void DoManagedDispose()
		{
			// Once cleared, every forwarding member falls back to its zero result and GetCamera
			// returns null.
			_camera = null;
		}
	}
}

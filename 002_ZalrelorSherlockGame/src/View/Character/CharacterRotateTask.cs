/*
 * Turns a character view to a target rotation. A 2D view is set at once to the iso direction
 * matching the target. A 3D view is rotated about the up axis by a coroutine at its speedRotation
 * and then snapped to the exact target. Interrupt and dispose stop that coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.UnityCoreLib.Core;
using System;
using Zalrelor.Sherlock.Game.Component.Navigation;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.Character
{
	/// <summary>
	/// View task to launch character rotation.
	/// </summary>
	public class CharacterRotateTask : CharacterViewTask<object>
	{
		/// <summary>
		/// Frame cap for RotationProceed.
		/// </summary>
		private const int MAXIMUM_COUNTER_VALUE = 300;
		private readonly Quaternion _toRotation;

		/// <summary>
		/// Target view.
		/// </summary>
		private IIsoCharacterView _view;

		private ICoroutine _coroutine;

		public CharacterRotateTask([NotNull]IIsoCharacterView view, Quaternion toRotation, [NotNull]ICoroutineRunner coroutineRunner)
			: base(coroutineRunner)
		{
			if (coroutineRunner == null) throw new ArgumentNullException("coroutineRunner");
			if (view == null) throw new ArgumentNullException("view");

			this._view = view;
			this._toRotation = toRotation;
		}

		protected override void DoExecute()
		{
			if (this._view is IIsoCharacter2DView)
			{
				// Если 2D и DiscreteRotation, то сразу поворачиваем и выставляем результат задачи.

				var isoAngle = TransformUtil.IsoAngleByRotation(this._toRotation);
				this._view.isoDirection = IsoDirectionUtil.ByAngle(isoAngle);

				this.Succeed();
			}
			else if (this._view is IIsoCharacter3DView)
			{
				// Если 3D, то запускаем анимацию поворота

				this._coroutine = this.StartCoroutine(this.RotationProceed(this._view.rotation, this._toRotation));
			}
			else
			{
				// Views of neither kind throw instead of completing.
				throw new Exception("View does not implement IIsoCharacter2DView or IIsoCharacter3DView");
			}
		}

		protected override void DoInterrupt()
		{
			if (this._coroutine != null)
			{
				this.StopCoroutine(this._coroutine);
				this._coroutine = null;
			}
		}

		protected override void DoManagedDispose()
		{
			this._view = null;

			if (this._coroutine != null)
			{
				this.StopCoroutine(this._coroutine);
				this._coroutine = null;
			}

			base.DoManagedDispose();
		}

		private IEnumerator RotationProceed(Quaternion from, Quaternion to)
		{
			int counter = 0;
			float fromY = from.eulerAngles.y;
			float toY = to.eulerAngles.y;
			int sign = 1;

			// Picks the turn direction: positive unless the positive arc exceeds 165°. Example:
			// turning from 10 to 200 is a 190° positive arc, so toY becomes -160 and the view
			// turns -190°.
			if (toY > fromY)
			{
				if (toY - fromY + 30f > 360f + fromY - toY)
				{
					toY -= 360f;
					sign = -1;
				}
			}
			else
			{
				// Here the positive arc is 360 minus the difference, and it is taken only when it
				// is the shorter one. Example: turning from 350 to 10 makes fromY -10 and gives a
				// +20° turn.
				if (fromY - toY > 360f + toY - fromY)
				{
					fromY -= 360f;
				}
				else
				{
					sign = -1;
				}
			}

			var curY = fromY;
			float angle;
			// speedRotation is read as radians per second and converted to degrees.
			var speed = this._view.speedRotation * Mathf.Rad2Deg;
			do
			{
				angle = (sign * speed) * Time.deltaTime;
				counter++;
				curY += angle;
				this._view.rotation = this._view.rotation * Quaternion.AngleAxis(angle, Vector3.up);
				yield return null;
			}
			while (curY * sign < toY * sign && counter < MAXIMUM_COUNTER_VALUE);

			// The loop stops on passing toY or at the cap, possibly overshooting, and this snap
			// sets the exact target.
			this._view.rotation = this._toRotation;

			this.Succeed();
		}
	}
}

/*
 * Holds the inspector-assigned prefab references for the game's windows and exposes each one
 * through IWindowPrefabProvider as a plain object, so consumers must cast it. Dispose drops every
 * reference, after which each property returns null; a slot left unassigned returns null from the
 * start.
 */
using System;
using Entitas;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Window
{
	/// <summary>
	/// Gives SerializableField a concrete, non-generic type marked [Serializable] over this
	/// provider and its interface, the form Unity's serializer handles.
	/// </summary>
	[Serializable]
	public class WindowPrefabProviderField : SerializableField<WindowPrefabProvider, IWindowPrefabProvider>
	{
	}

	public class WindowPrefabProvider : EntityBehaviour, IWindowPrefabProvider
	{
		/// <summary>
		/// Each slot is a private serialized field, set in the inspector and read only through the
		/// matching property below.
		/// </summary>
		[SerializeField]
		private GameObject _alert;

		[SerializeField]
		private GameObject _notebook;

		[SerializeField]
		private GameObject _lives;

		[SerializeField]
		private GameObject _bank;

		[SerializeField]
		private GameObject _inviteFriends;

		[SerializeField]
		private GameObject _settings;

		[SerializeField]
		private GameObject _enableNotifyWindow;

		[SerializeField]
		private GameObject _prize;

		[SerializeField]
		private GameObject _notEnoughStars;

		[SerializeField]
		private GameObject _inputName;

		[SerializeField]
		private GameObject _startLevel;

		[SerializeField]
		private GameObject _newspaper;

		[SerializeField]
		private GameObject _endLevelPopup;

		[SerializeField]
		private GameObject _levelGoals;

		[SerializeField]
		private GameObject _investigationReward;

		[SerializeField]
		private GameObject _exitLevel;

		[SerializeField]
		private GameObject _addMoves;

		[SerializeField]
		private GameObject _boosterPurchase;

		[SerializeField]
		private GameObject _starsPopup;

		[SerializeField]
		private GameObject _actionTimerComplete;

		[SerializeField]
		private GameObject _bugReporting;

		[SerializeField]
		private GameObject _tutorial;

		[SerializeField]
		private GameObject _rateApp;

		/// <summary>
		/// Typed as object to match IWindowPrefabProvider; callers cast the result to GameObject.
		/// </summary>
		public object alert
		{
			get { return _alert; }
		}

		public object notebook
		{
			get { return _notebook; }
		}

		public object lives
		{
			get { return _lives; }
		}

		public object bank
		{
			get { return _bank; }
		}

		public object inviteFriends
		{
			get { return _inviteFriends; }
		}

		public object settings
		{
			get { return _settings; }
		}

		public object enableNotifyWindow
		{
			get { return _enableNotifyWindow; }
		}

		public object prize
		{
			get { return _prize; }
		}

		public object notEnoughStars
		{
			get { return _notEnoughStars; }
		}

		public object inputName
		{
			get { return _inputName; }
		}

		public object startLevel
		{
			get { return _startLevel; }
		}

		public object newspaper
		{
			get { return _newspaper; }
		}

		public object levelGoals
		{
			get { return _levelGoals; }
		}

		public object endLevelPopup
		{
			get { return _endLevelPopup; }
		}

		public object investigationReward
		{
			get { return _investigationReward; }
		}

		public object exitLevel
		{
			get { return _exitLevel; }
		}

		public object addMoves
		{
			get { return _addMoves; }
		}

		/// <summary>
		/// booserPurchase returns the _boosterPurchase slot.
		/// </summary>
		public object booserPurchase
		{
			get { return _boosterPurchase; }
		}

		public object starsPopup
		{
			get { return _starsPopup; }
		}

		public object actionTimerComplete
		{
			get { return _actionTimerComplete; }
		}

		public object bugReporting
		{
			get { return _bugReporting; }
		}
		
		public object tutorial
		{
			get { return _tutorial; }
		}

		public object rateApp
		{
			get { return _rateApp; }
		}

		public void Dispose()
		{
			// Clears all 23 slots, including tutorial, bugReporting and rateApp, whose properties
			// come later in the class. Only the references are cleared; no Destroy is called on
			// the prefabs. A new slot needs its own line here, or it stays set after Dispose.
			this._alert = null;
			this._notebook = null;
			this._lives = null;
			this._bank = null;
			this._inviteFriends = null;
			this._settings = null;
			this._enableNotifyWindow = null;
			this._prize = null;
			this._notEnoughStars = null;
			this._inputName = null;
			this._startLevel = null;
			this._newspaper = null;
			this._levelGoals = null;
			this._endLevelPopup = null;
			this._investigationReward = null;
			this._exitLevel = null;
			this._addMoves = null;
			this._boosterPurchase = null;
			this._starsPopup = null;
			this._actionTimerComplete = null;
			this._tutorial = null;
			this._bugReporting = null;
			this._rateApp = null;
		}
	}
}

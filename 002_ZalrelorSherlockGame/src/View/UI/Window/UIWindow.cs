/*
 * Provides the base lifecycle for a game window that closes with a typed result. Callers move the
 * window through Opening, Opened, Closing and Closed with WillShow, OnShown, WillClose and
 * OnClosed, and shown and closed listeners are notified along the way. Close, called directly or
 * from a close button click, only stores the result and notifies close-button listeners; the
 * window reaches Closed when OnClosed is later called, which passes the stored result to the
 * closed listeners. Initialize may run once, and the close button can only be swapped before it.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Callback;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window
{
    public abstract class UIWindow<TCloseData>
        : UIComponent,
            IUIWindow<TCloseData>
    {
        [SerializeField]
        protected SoundEffect _sound;

        [DisposeMode(DisposeModeType.Required)]
        [SerializeField] private UIButtonField _closeButton;
        /// <summary>
        /// When a CanvasGroup is found, alpha reads and writes go to it.
        /// </summary>
        [SerializeField] private CanvasGroup _canvasGroup;

        private bool _initialized;
        /// <summary>
        /// Holds the last alpha set, and is what alpha returns when no CanvasGroup is found.
        /// </summary>
        private float _alpha;
        private WindowState _state;
        /// <summary>
        /// Set by Close and read by OnClosed; null when the window closes without Close having been
        /// called.
        /// </summary>
        private IResult<TCloseData> _closeResult;
        
        [DisposeMode(DisposeModeType.Required)]
        private InvocationList<DidComplete<TCloseData>> _closedInvocationList;

        [DisposeMode(DisposeModeType.Required)]
        private InvocationList<Action<IUIWindow>> _shownInvocationList;

        [DisposeMode(DisposeModeType.Required)]
        private InvocationList<Action<IUIWindow>> _closeButtonInvocationList;

        public abstract SherlockWindow window { get; }
        
        public WindowState state => _state;

        public IUIButton closeButton
        {
            get => _closeButton?.value;
            // Moves the trigger listener from the old button to the new one, so only the current
            // button reports clicks; assigning the same button again changes nothing.
            set
            {
                if (_initialized)
                    throw new InvalidOperationException("Attempt to set close button after initialization!");

                var oldValue = closeButton;
                if (oldValue != value)
                {
                    RemoveCloseButtonListener(oldValue);

                    if (_closeButton is null)
                        _closeButton = new UIButtonField();
                    
                    _closeButton.value = value;
                    AddCloseButtonListener(value);
                }
            }
        }

        public SoundEffect sound => _sound;

        public virtual float alpha
        {
            get => this.CheckRequiredComponent(ref _canvasGroup)
                ? _canvasGroup.alpha
                : _alpha;
            set
            {
                _alpha = value;
                if (this.CheckRequiredComponent(ref _canvasGroup))
                    _canvasGroup.alpha = value;
            }
        }

        public virtual Vector3 scale
        {
            get => transform.localScale;
            set => transform.localScale = value;
        }
        
        /// <summary>
        /// _initialized is set only after OnInitialize, so overrides can still change the close
        /// button while they run.
        /// </summary>
        public void Initialize()
        {
            if (_initialized)
                throw new InvalidOperationException("Attempt to initialize again!");

            OnInitialize();

            _initialized = true;
        }
        
        public void AddShownCallback(Action<IUIWindow> value)
        {
            if (value != null)
            {
                _shownInvocationList ??= new InvocationList<Action<IUIWindow>>();
                _shownInvocationList.Add(value);
            }
        }

        public void RemoveShownCallback(Action<IUIWindow> value)
        {
            if (value != null)
                _shownInvocationList?.Remove(value);
        }

        public void AddClosedCallback(DidComplete<TCloseData> value)
        {
            if (value != null)
            {
                _closedInvocationList ??= new InvocationList<DidComplete<TCloseData>>();
                _closedInvocationList.Add(value);
            }
        }

        public void RemoveClosedCallback(DidComplete<TCloseData> value)
        {
            if (value != null)
                _closedInvocationList?.Remove(value);
        }
        
        public void AddCloseButtonCallback(Action<IUIWindow> value)
        {
            if (value != null)
            {
                _closeButtonInvocationList ??= new InvocationList<Action<IUIWindow>>();
                _closeButtonInvocationList.Add(value);
            }
        }

        public void RemoveCloseButtonCallback(Action<IUIWindow> value)
        {
            if (value != null)
                _closeButtonInvocationList?.Remove(value);
        }

        public void WillShow()
        {
            _state = WindowState.Opening;
        }

        public void OnShown()
        {
            _state = WindowState.Opened;

            // Passes this window to each shown listener; skipped when no shown listener was ever
            // added.
            if (_shownInvocationList != null)
                new InvocationCallback<IUIWindow>(this).Invoke(_shownInvocationList);
        }
        
        public void WillClose()
        {
            _state = WindowState.Closing;
        }

        public void OnClosed()
        {
            // The result is read first because DidClose sets _closeResult to null; closed
            // listeners receive null if Close was never called.
            var res = _closeResult;

            DidClose();

            _closedInvocationList?.Invoke(v => v.Invoke(res));
        }

        public void Close(IError error = null)
        {
            Close(default(TCloseData), error);
        }
        
        /// <summary>
        /// Neither changes state nor hides the window; close-button listeners decide what follows,
        /// and a second Close before OnClosed replaces the stored result.
        /// </summary>
        public void Close(TCloseData closeData, IError error = null)
        {
            _closeResult = new Result<TCloseData>(closeData, error);
            
            new InvocationCallback<IUIWindow>(this).Invoke(
                _closeButtonInvocationList
            );
        }
        
        public override string ToString() => $"{nameof(UIWindow<TCloseData>)}{{name={name}, state={state}}}";

        protected virtual void OnInitialize()
        {
            // Removing before adding leaves one subscription even if the closeButton setter
            // already attached the handler; a button assigned only by serialization gets its
            // listener here.
            RemoveCloseButtonListener(closeButton);
            AddCloseButtonListener(closeButton);
        }
        
        protected virtual void DidClose()
        {
            _closeResult = null;

            DoClearOnClosed();

            _state = WindowState.Closed;
        }

        protected virtual void OnCloseButtonClicked(ITrigger trigger)
        {
            // A click closes with default data and no error.
            Close();
        }

        /// <summary>
        /// Listeners are cleared and the button unsubscribed before its wrapper is disposed, and
        /// _initialized is reset so Initialize no longer throws.
        /// </summary>
        protected override void DoDispose()
        {
            DoClearOnClosed();
            RemoveCloseButtonListener(closeButton);

            _closeButton?.Dispose();
            _closeButton = null;
            
            _initialized = false;
            _closeResult = null;
            _shownInvocationList?.Dispose();
            _shownInvocationList = null;
            _closedInvocationList?.Dispose();
            _closedInvocationList = null;
            _closeButtonInvocationList?.Dispose();
            _closeButtonInvocationList = null;

            _sound = SoundEffect.None;

            base.DoDispose();
        }

        private void AddCloseButtonListener(IUIButton button)
        {
            if (button != null)
                button.AddTriggerCallback(OnCloseButtonClicked);
        }

        private void RemoveCloseButtonListener(IUIButton button)
        {
            if (button != null)
                button.RemoveTriggerCallback(OnCloseButtonClicked);
        }

        /// <summary>
        /// Derived windows reset their own per-show data here; it runs on every close and again on
        /// dispose.
        /// </summary>
        protected abstract void DoClearOnClosed();
    }
}

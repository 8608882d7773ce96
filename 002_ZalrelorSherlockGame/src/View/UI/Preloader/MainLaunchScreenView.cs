/*
 * A launch screen that offers a launch trigger and a login trigger. Its state is read and written
 * through a state behaviour component on the same GameObject. RequireComponent makes Unity add a
 * MainLaunchScreenViewStateBehaviour wherever this view is added. The stateBehaviour property
 * resolves that component into its field when first read.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader {
  [RequireComponent(typeof(MainLaunchScreenViewStateBehaviour))]
  public class MainLaunchScreenView : PreloaderView, IMainLaunchScreenView {
    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UIButtonField _launchButton;

    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UIButtonField _facebookLoginButton;

    [DisposeMode(DisposeModeType.Required)]
    private MainLaunchScreenViewStateBehaviourField _stateBehaviour;

    public ITrigger launchTrigger => _launchButton?.value;

    public ITrigger facebookLoginTrigger => _facebookLoginButton?.value;

    /// <summary>
    /// Both accessors go through stateBehaviour, so the state is held by the behaviour component,
    /// not by this view.
    /// </summary>
    public MainLaunchScreenViewState state {
      get => stateBehaviour.currentState;
      set => stateBehaviour.SetState(value);
    }

    /// <summary>
    /// The field is passed by ref to InitField and AutoSetField, typed with the component that
    /// RequireComponent guarantees.
    /// </summary>
    [NotNull]
    private IStateBehaviour<MainLaunchScreenViewState> stateBehaviour =>
        this.AutoSetField<MainLaunchScreenViewStateBehaviour,
            IStateBehaviour<MainLaunchScreenViewState>>(this.InitField(ref _stateBehaviour));

    /// <summary>
    /// Base disposal runs first; then each field is disposed and nulled.
    /// </summary>
    protected override void DoManagedDispose() {
      base.DoManagedDispose();

      _launchButton?.Dispose();
      _launchButton = null;
      _facebookLoginButton?.Dispose();
      _facebookLoginButton = null;
      _stateBehaviour?.Dispose();
      _stateBehaviour = null;
    }
  }

  [Serializable]
  public class MainLaunchScreenViewField
      : SerializableField<MainLaunchScreenView, IMainLaunchScreenView> {}
}

/*
 * Concrete state behaviour for the main launch screen states, plus its serializable wrapper
 * exposing it as IStateBehaviour.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader {
  public class MainLaunchScreenViewStateBehaviour : StateBehaviour<MainLaunchScreenViewState> {}

  [Serializable]
  public class MainLaunchScreenViewStateBehaviourField
      : SerializableField<MainLaunchScreenViewStateBehaviour,
          IStateBehaviour<MainLaunchScreenViewState>> {}
}

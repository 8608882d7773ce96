/*
 * Scene image contract joining the gameplay view, image and alpha interfaces, and adding direct
 * access to a Unity Transform.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Gameplay;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Image
{
  public interface ISceneImage : IGameplayView, IImage, IAlphaObject
  {
    Transform transformRef { get; }
  }
}

/*
 * Base preloader view on GroupView that adds only a ToString naming the view, plus its
 * serializable wrapper.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader {
  public class PreloaderView : GroupView, IPreloaderView {
    public override string ToString() {
      return $"PreloaderView{{name={name}}}";
    }
  }

  [Serializable]
  public class PreloaderViewField : SerializableField<PreloaderView, IPreloaderView> {}
}

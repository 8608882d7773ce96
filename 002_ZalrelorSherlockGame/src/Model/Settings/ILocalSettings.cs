/*
 * Bindable local settings with change notification: sound and music switches and the numbers of
 * key points already shown.
 */
using Zalrelor.UnityCoreLib.Core;
using System.ComponentModel;

namespace Zalrelor.Sherlock.Game.Model.Settings
{
  public interface ILocalSettings : IBindableModel, INotifyPropertyChanged
  {
    bool isSoundEnabled { get; set; }

    bool isMusicEnabled { get; set; }

    ushort[] showedKeyPoints { get; set; }
  }
}

/*
 * Comics view for key point pages, whose Setup receives the player object.
 */
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Player;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Comics.KeyPoint
{
  public interface IUIKeyPointComics : IUIComics<IKeyPointComicsPage>
  {    
    void Setup(IPlayer player);
  }
}

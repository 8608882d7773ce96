/*
 * Info-over-location UI element holding a settable chapter as its source.
 */
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.View.UI.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.ChapterTitle
{
  public interface IUIChapterTitle : IUIInfoOverLocation
  {
    IChapter source { get; set; }
  }
}

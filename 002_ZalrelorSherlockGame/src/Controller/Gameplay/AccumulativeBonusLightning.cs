/*
 * A gameplay view whose one behaviour is hiding an optional head object: it deactivates the head
 * when one is assigned and logs a warning when none is.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    using DG.Tweening;
    using Zalrelor.Sherlock.Game.Component;
    using Zalrelor.Sherlock.Game.Component.Tween;
    using Zalrelor.Sherlock.Game.Controller.Diagnostic;
    using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
    using Zalrelor.Sherlock.Game.Controller.Localization;
    using Zalrelor.Sherlock.Game.Controller.View.UI;
    using Zalrelor.Sherlock.Game.View;
    using Zalrelor.Sherlock.Game.View.Camera;
    using Zalrelor.Sherlock.Game.View.Gameplay;
    using Zalrelor.Sherlock.Game.View.UI;
    using Zalrelor.Sherlock.Support.Attribute;
    using Zalrelor.UnityCoreLib.Core.Extension;
    using Zalrelor.UnityCoreLib.Core.Logger;
    using Zalrelor.UnityCoreLib.Task;
    using UnityEngine;

    /// <summary>
    /// IAccumulativeBonusLightning 方法的实现
    /// </summary>
    public class AccumulativeBonusLightning : View, IAccumulativeBonusLightning
    {
        /// <summary>
        /// Optional; when left unassigned, HideHead only logs a warning and changes nothing.
        /// </summary>
        public GameObject head;
        /// <summary>
        /// 隐藏头部
        /// </summary>
        public void HideHead()
        {
            // Unity's overloaded null check also treats a destroyed GameObject as null, so a
            // destroyed head takes the warning path instead of throwing.
            if (head != null)
                head.SetActive(false);
            else
                LogUtil.Warn("Head of AccumulativeBonusLightning not appointed", "AccumulativeBonusLightning", "HideHead");
        }
    }
}

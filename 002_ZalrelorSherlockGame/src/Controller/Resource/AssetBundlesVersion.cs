using Zalrelor.Sherlock.Game.Component.Manager;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Assets are rebuilt on clients only when this number changes. Raise it whenever new assets,
    /// such as localization, are added, so clients refresh their asset bundles.
    /// </summary>
    public class AssetBundlesVersion
    {
        // Версия assetbundle. Требуется для того, чтобы, когда разработчик добавляет какой-либо ass (например, локализацию), то assetbundle на клиентах обновлялись
        public const uint NUM = 17;
    }
}

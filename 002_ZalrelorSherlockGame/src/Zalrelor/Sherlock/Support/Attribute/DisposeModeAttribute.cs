using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Attribute
{
    /// <summary>
    /// Атрибут устанавливает модель dispose для поля компонента. В случае, если модель не установлена - будет использоваться <see cref="DisposeModeType.Component"/> 
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class DisposeModeAttribute : System.Attribute
    {
        /// <summary>
        /// The Component mode is applied by whatever reads this attribute when no attribute is
        /// present; nothing here sets it.
        /// </summary>
        private readonly DisposeModeType _modeType;

        public DisposeModeAttribute(DisposeModeType modeType)
        {
            _modeType = modeType;
        }

        public DisposeModeType ModeType => _modeType;
    }
}

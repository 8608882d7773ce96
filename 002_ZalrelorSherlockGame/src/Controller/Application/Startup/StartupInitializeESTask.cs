using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup
{
    public class StartupInitializeESTask : TaskBase
    {
        protected override string errorDomain => ApplicationErrorCode.domain;

        protected override LogSection defaultLogSection => LogSection.Application;

        #region Methods

        protected override void DoExecute()
        {
            // Registers the types in the calling assembly with MoonSharp so scripts can use them.
            UserData.RegisterAssembly();
            
            // Зачем: в скриптах задания registerTriggers можно передавать функции
            // через анонимную функцию без параметров и бодой с вызовом аргумента:
            // registerTriggers(function() arg0() end, listen)
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(
                DataType.Function,
                typeof(Action),
                value => (Action)(() => value.Function.Call()));

            Succeed();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
        }

        #endregion
    }
}

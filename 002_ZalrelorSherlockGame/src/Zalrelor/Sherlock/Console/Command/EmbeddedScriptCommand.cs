/*
 * Console commands that run embedded script code. The Run overloads join their arguments into one
 * source text and hand it to the script controller, while CallFromScript invokes a named function
 * on the current investigation's script runner; both pass the resulting task to the shared
 * Execute.
 */
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using SickDev.CommandSystem;
using System;
using System.Text;

namespace Zalrelor.Sherlock.Console.Command
{
    public class EmbeddedScriptCommand : ConsoleCommand
    {
        /// <summary>
        /// Execute embedded script.
        /// 
        /// Depricated method. Please use another overload.
        /// </summary>
        [Command]
        public static void Run(string line0, string line1)
        {
            DoRun(new[] { line0, line1 });
        }

        /// <summary>
        /// Execute embedded script.
        /// 
        /// Depricated method. Please use another overload.
        /// </summary>
        [Command]
        public static void Run(string line0, string line1, string line2)
        {
            DoRun(new[] { line0, line1, line2 });
        }

        /// <summary>
        /// Execute embedded script.
        /// </summary>
        [Command]
        public static void Run(string code)
        {
            DoRun(new[] { code });
        }

        /// <summary>
        /// Call function from HIDEN-file.
        /// </summary>
        [Command]
        public static void CallFromScript(string funcName)
        {
            // Require throws if no investigation controller is registered, and the catch logs it
            // as "CallFromScript failed".
            try
            {
                var investigation = Require<IInvestigationController>().investigation;
                if (investigation == null) 
                {
                    LogError($"Current investigation is null");
                    return;
                }
                
                var scriptRunner = investigation.scriptRunner;
                if (scriptRunner == null) 
                {
                    LogError($"Current investigation scriptRunner is null");
                    return;
                }

                // If Call returns no task, Execute only logs "Task is null".
                Execute(scriptRunner.Call(funcName));
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
        
        private static void DoRun(params string[] code)
        {
            // Resolve rather than Require: without a controller the command does nothing and logs
            // nothing.
            var controller = Resolve<IEmbeddedScriptController>();

            if (controller != null) 
            {
                var s = new StringBuilder();
                // AppendLine ends every part with Environment.NewLine, so Run("a", "b") produces
                // "a", newline, "b", newline.
                foreach (var c in code)
                    s.AppendLine(c);
                
                // The joined source is logged before the script task is created, so it appears
                // even if running then fails.
                LogInfo($"Code:\n{s}");
                Execute(controller.CreateRunScript(s.ToString()));
            }
        }
    }
}

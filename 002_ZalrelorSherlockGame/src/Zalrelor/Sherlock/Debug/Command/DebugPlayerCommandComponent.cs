/*
 * MonoBehaviour whose public methods adjust player lives using the inspector-set count. It
 * resolves the lives controller and time manager from the console application's main container on
 * every call.
 */
using Zalrelor.Sherlock.Console;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Zalrelor.Sherlock.Debug.Command
{
    [ExcludeFromCodeCoverage]
    public class DebugPlayerCommandComponent : MonoBehaviour
    {
        /// <summary>
        /// Used as the number of lives to add or spend, or as seconds of unlimited lives.
        /// </summary>
        public int count;
        
        public void AddLives()
        {
            var livesController = GetLivesController();
            livesController.AddLives(count, ItemAcquireContext.ConsoleCommand);
        }

        public void SpendLives()
        {
            var livesController = GetLivesController();
            livesController.SpendLives(count, ItemSpendContext.ConsoleCommand);
        }

        public void SetUnlimitedLives()
        {
            var livesController = GetLivesController();
            var timeManager = GetTimeManager();
            
            // Unlimited lives last until count seconds after the time manager's current time, so a
            // count of 3600 gives one hour.
            livesController.SetUnlimited(
                timeManager.currentTime.AddSeconds(count),
                ItemAcquireContext.ConsoleCommand);
        }

        private ILivesController GetLivesController()
        {
            var ic = GetIC();
            return ic.Resolve<ILivesController>();
        }
        
        private Game.Component.Manager.Time.ITimeManager GetTimeManager()
        {
            var ic = GetIC();
            var timeController = ic.Resolve<ITimeController>();
            return timeController.timeManager;
        }

        private Game.Component.DepencyInjection.IDependencyContrainer GetIC()
        {
            // Goes through Console.instance, so these methods depend on the console having been
            // set up with an application.
            return Zalrelor.Sherlock.Console.Console.instance?.app.depInj?.main;
        }
    }
}

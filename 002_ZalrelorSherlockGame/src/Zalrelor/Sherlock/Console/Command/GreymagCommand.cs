/*
 * Developer console commands, registered through the Command attribute, that act on running game
 * subsystems: dialog scripts, animations, currency panel click listeners, sound and music
 * settings, scene save and restore, the Facebook user uid and chapter start. Most commands look up
 * a controller with Resolve, checking for null and returning early or logging; others call Require
 * and use the result without a check. Dialog commands build small scripts as text and pass them to
 * the embedded script controller, then run the resulting task. The UI listener commands share the
 * static _uiListeners map, which holds at most one add-click callback per property.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Facebook;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Game.Model.Response.Info;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Character;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Component;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using SickDev.CommandSystem;
using UnityEngine;

namespace Zalrelor.Sherlock.Console.Command
{
    [ExcludeFromCodeCoverage]
    public class GreymagCommand : ConsoleCommand
    {
        [Command]
        public static void RunDialogScript()
        {
            var script = @"
StartDialog();
Walk('Sherlock', 'sherlock_point_0_0');
Say('Sherlock', 'anxious', 'Часы! Они пропали!');
Say('Sherlock', 'upset', 'Я не могу ударить в грязь лицом перед Майкрофтом.');
Say('Sherlock', 'thoughtful', 'Самое время применить мой уникальный метод - дедукцию');
Say('Sherlock', 'thoughtful', 'Начнём с проверки места, где я их видел в последний раз...');
EndDialog();
";
            // If Resolve yields no script controller, task stays null and the command returns
            // without logging anything.
            var task = Resolve<IEmbeddedScriptController>()?.CreateRunScript(script);
            if (task == null)
            {
                return;
            }

            // The task is run directly instead of through Execute, so the only report is a trace
            // line; a null error counts as success.
            task.Execute(r =>
            {
                if (r.error == null)
                {
                    ULog.Trace("OK");
                }
                else
                {
                    ULog.Trace("Error! " + r.error);
                }
            });
        }

        /// <summary>
        /// Fallback lines for Say when no text is passed; one is picked at random on each call.
        /// </summary>
        private static readonly string[] _texts = new[]
                                                  {
                                                      "Hello, is it me you're looking for? I can see it in your eyes. I can see it in your smile. You're all I've ever wanted, my arms are open wide",
                                                      "Cause you know just what to say And you know just what to do And I want to tell you so much, I love you ...",
                                                      "Anderson, don't talk out loud. You lower the IQ of the whole street.",
                                                      "Don't move, don't speak, don't breathe, I'm trying to think.",
                                                      "My name is Sherlock Holmes. It is my business to know what other people do not know.",
                                                      "When you have eliminated the impossible, whatever remains, however improbable, must be the truth",
                                                  };

        [Command(alias = "playAnim")]
        public static void PlayAnimation(string viewName, string animationName, bool loop = false)
        {
            ULog.Info($"PlayAnimation with {viewName}, {animationName}, {loop}");
            // Any missing link in the chain (controller, scene view or named view) gives null and
            // ends with a warning instead of an exception.
            var view = Resolve<ISceneViewController>()
                ?.view?.GetView<IAnimatedView>(viewName);
            if (view == null)
            {
                ULog.Warn("Не удалось найти IAnimatedView с именем " + viewName);
                return;
            }

            view.Play(animationName, loop);
        }

        [Command]
        public static void Say(string characterUid = "Sherlock", string emotionUid = "calm", string text = null,
                               string name = null)
        {
            var controller = Resolve<IEmbeddedScriptController>();
            if (controller == null)
            {
                return;
            }

            // The optional speaker name is escaped and wrapped in single quotes to form a script
            // string literal, e.g. O'Hara becomes 'O\'Hara'; when it is absent, the bare word null
            // is inserted instead.
            if (name != null)
            {
                name = name.Replace("'", "\\'");
                name = $"'{name}'";
            }

            if (text == null)
            {
                // Next(0, _texts.Length) returns an index from 0 to Length - 1, so any entry can
                // be chosen.
                text = _texts[new System.Random().Next(0, _texts.Length)];
            }

            // The text sits inside a single-quoted literal in the script, so its own quotes are
            // escaped to keep the call intact.
            text = text.Replace("'", "\\'");

            // The generated Say call passes null as its fourth argument and either the quoted name
            // or null as its fifth.
            var script = $@"
StartDialog()
Say('{characterUid}', '{emotionUid}', '{text}', null, {name ?? "null"})
";

            ULog.Trace($"Run code:\n{script}");
            Execute(controller.CreateRunScript(script));
        }
        
        /// <summary>
        /// Keyed by property name (cash, lives, stars); keeps the callback currently attached to
        /// that panel's add trigger so OnUIAdd and OnUIRemove can detach it later.
        /// </summary>
        private static Dictionary<string, TriggerDidExecuteCallback> _uiListeners =
            new Dictionary<string, TriggerDidExecuteCallback>();
        
        [Command]
        public static void OnUIAdd(string property, string msg = null)
        {
            var uiView = Resolve<IUIController>()?.uiView;
            if (uiView == null)
            {
                return;
            }
            
            var propertyPanel = GetUIPanel(uiView, property);
            if (propertyPanel == null)
            {
                return;
            }
            
            // Detaching the earlier callback first keeps repeated OnUIAdd calls for one property
            // from stacking several listeners on the same trigger.
            if (_uiListeners.ContainsKey(property))
            {
                propertyPanel.addTrigger.RemoveTriggerCallback(_uiListeners[property]);
            }

            // Logs the custom message, or the default text when msg is null, e.g. property cash
            // logs "cash add click".
            TriggerDidExecuteCallback callback = t =>
                                                 {
                                                     LogInfo(msg ?? $"{property} add click");
                                                 };
            _uiListeners[property] = callback;
            
            propertyPanel.addTrigger.AddTriggerCallback(callback);
        }
        
        [Command]
        public static void OnUIRemove(string property)
        {
            var uiView = Resolve<IUIController>()?.uiView;
            if (uiView == null)
            {
                return;
            }
            
            var propertyPanel = GetUIPanel(uiView, property);
            if (propertyPanel == null)
            {
                return;
            }
            
            // Only a callback registered through OnUIAdd is removed; if none was registered, the
            // command does nothing.
            if (_uiListeners.ContainsKey(property))
            {
                propertyPanel.addTrigger.RemoveTriggerCallback(_uiListeners[property]);
                _uiListeners.Remove(property);
            }
        }

        /// <summary>
        /// Maps a property name to the value display of the matching panel on the location screen.
        /// Matching is case-sensitive, and an unknown name logs an error and returns null, which
        /// the callers treat as a silent stop.
        /// </summary>
        private static IPropertyIconPanel GetUIPanel(IUserInterfaceView ui, string property)
        {
            switch (property)
            {
                case "cash":
                    return ui.locationScreen.uiView.cashPanel.valueDisplay;
                case "lives":
                    return ui.locationScreen.uiView.livesPanel.valueDisplay;
                case "stars":
                    return ui.locationScreen.uiView.starsPanel.valueDisplay;
                default:
                    LogError($"Unknown property {property}. Available valuse: cash, lives, stars.");
                    return null;
            }
        }
        
        [Command]
        public static void SetSettingsSound(int value)
        {
            // Only 1 turns sound on; any other number, such as 0 or 2, turns it off.
            Resolve<ISettingsController>()?.SetSoundEnabled(value == 1);
        }
        
        [Command]
        public static void SetSettingsMusic(int value)
        {
            // Same rule as sound: 1 enables music, any other value disables it.
            Resolve<ISettingsController>()?.SetMusicEnabled(value == 1);
        }
        
        [Command]
        public static void GetSettings()
        {
            var controller = Resolve<ISettingsController>();
            if (controller != null)
            {
                LogInfo(controller.localSettings.ToString());
            }
            else
            {
                LogError("Setting controller is null.");
            }
        }

        [Command]
        public static void SherlockSetPosition(string animationName, float animationPosition = 1f)
        {
            // The Require result is not checked, but the scene view and the view named Sherlock
            // are; a missing character is reported once through the LogErr command in this class.
            var character = Require<ISceneViewController>()
                           .view?.GetView<IsoCharacter3DView>("Sherlock");
            if (character != null)
            {
                character.SetAnimationPosition(animationName, animationPosition);
            }
            else
            {
                LogErr("Character view not found");
            }
        }

        [Command]
        public static void SherlockPlay(string animationName)
        {
            var character = Require<ISceneViewController>()
                           .view?.GetView<IsoCharacter3DView>("Sherlock");
            if (character != null)
            {
                // The completion callback is empty, so the result of the animation is never
                // reported.
                character.Play(animationName, r => { });
            }
            else
            {
                LogErr("Character view not found");
            }
        }

        [Command]
        public static void GetAnimationDuration(string entityName, string animationName = null)
        {
            try
            {
                // RequireAnimated throws when the object or its IAnimated component is missing;
                // the catch turns that into a logged exception.
                var animated       = RequireAnimated(entityName);
                var durationSecond = animated.GetAnimationDurationSeconds(animationName);
                LogInfo($"Duration: {durationSecond} s");
            }
            catch (Exception e)
            {
                LogException(e, nameof(GetAnimationDuration));
            }
        }
        
        [Command]
        public static void SetAnimationPosition(string entityName, string animationName,
                                                float animationPosition = 1f)
        {
            try
            {
                var animated = RequireAnimated(entityName);
                // With the default position of 1f, the animation is set to that value when no
                // position is given.
                animated.SetAnimationPosition(animationName, animationPosition);
            }
            catch (Exception e)
            {
                LogException(e, nameof(SetAnimationPosition));
            }
        }

        [Command]
        public static void SaveScene()
        {
            var controller = Resolve<ISceneSaveController>();
            if (controller != null)
            {
                // The scene is stashed first and then saved, both through the same checked
                // controller.
                controller.StashScene();
                controller.Save();
            }
            else
            {
                LogError("Save scene controller is null.");
            }
        }

        [Command]
        public static void RestoreScene()
        {
            var controller = Resolve<ISceneSaveController>();
            if (controller != null)
            {
                // The saved game loads through a callback; if app is null, nothing loads and
                // nothing is logged.
                app?.services.info.LoadSavedGame((r) =>
                {
                    if (r.error == null)
                    {
                        try
                        {
                            ULog.Info("Loaded json: " + r.data.sceneSaveData);
                            // The restore needs the current location uid; with no investigation or
                            // no current location, it stops with an error before any restore task
                            // is created.
                            var locationUid = Require<IInvestigationController>().investigation?.currentLocation
                                ?.uid;
                            if (locationUid == null)
                            {
                                LogError("Current investigation location is not set");
                                return;
                            }

                            // The controller captured before the load is reused here; any
                            // exception from Require or task creation is caught and logged below.
                            Execute(controller.CreateRestoreScene(locationUid, r.data.sceneSaveData));
                        }
                        catch (Exception e)
                        {
                            LogException(e, nameof(RestoreScene));
                        }
                    }
                    else
                    {
                        LogError("Save load failed: " + r.error);
                    }
                });
            }
            else
            {
                LogError("Save scene controller is null.");
            }
        }

        [Command]
        public static void SetFbLogin(string uid = "user19")
        {
            // The as cast turns any info object that is not a FacebookInfo into null, so a type
            // mismatch logs an error instead of throwing.
            var fi = Require<IFacebookController>().info as FacebookInfo;
            if (fi == null)
            {
                LogError("Info is not FacebookInfo");
                return;
            }

            // Overwrites the uid on the controller's own info object; with no argument the uid
            // becomes user19.
            fi.userUid = uid;
            LogInfo("Set FB info to: " + fi);
        }

        [Command]
        public static void StartChapter(ushort season = 1, ushort num = 2)
        {
            // Defaults to season 1, chapter 2; the Require result is used without a check and the
            // task runs through Execute.
            var task = Require<IChapterContoller>().CreateStartChapter(season, num);
            Execute(task);
        }

        [Command]
        public static void LogErr(string message = "Error log from console message", int count = 1)
        {
            // Post-decrement logs exactly count times: count 3 gives three errors, while 0 or a
            // negative count gives none.
            while (count-- > 0)
            {
                ULog.Error(message);
            }
        }

        /// <summary>
        /// Finds a GameObject by name with GameObject.Find, which only returns active objects, then
        /// gets its IAnimated component. It throws on either miss, so callers wrap it in try/catch
        /// and log a single exception.
        /// </summary>
        private static IAnimated RequireAnimated(string entityName)
        {
            var go = GameObject.Find(entityName);
            if (go == null)
            {
                throw new Exception("Can't find GameObject with name <" + entityName + ">");
            }

            var animated = go.GetComponent<IAnimated>();
            if (animated == null)
            {
                throw new Exception("GameObject doesn't have IAnimated component");
            }

            return animated;
        }
    }
}

/*
 * Adapts UnityEngine.RemoteSettings to IRemoteSettingsManager. The value getters and ForceUpdate
 * pass straight through to the static API. The constructor subscribes to the static Completed and
 * Updated events and fans each one out to handlers kept in two callback lists. Disposal
 * unsubscribes from both events and drops the lists, after which adding or removing handlers does
 * nothing. Because the static events hold delegates bound to this instance, it stays reachable
 * until it is disposed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Reads the engine's remote settings. A finished load reports whether the values came from
    /// the server; a server answer other than 200 is passed on as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityRemoteSettingsManager : Disposable, IRemoteSettingsManager {
        /// <summary>
        /// Set to null on dispose. Every use goes through ?., so calls after dispose are no-ops
        /// rather than exceptions.
        /// </summary>
        private CallbackList<DidComplete<bool>> _onComplete = new CallbackList<DidComplete<bool>>();
        private CallbackList<Action> _onUpdate = new CallbackList<Action>();

        /// <summary>
        /// From construction until DoManagedDispose, this instance is tied to the static events.
        /// </summary>
        public UnityRemoteSettingsManager() {
            RemoteSettings.Completed += OnCompleted;
            RemoteSettings.Updated += OnUpdated;
        }

        public void ForceUpdate() => RemoteSettings.ForceUpdate();

        /// <summary>
        /// Each getter returns defaultValue while the key is absent; for example, GetInt("k", 5)
        /// gives 5 until a load supplies k.
        /// </summary>
        public float GetFloat(string key, float defaultValue = 0f) => RemoteSettings.GetFloat(key, defaultValue);

        public int GetInt(string key, int defaultValue = 0) => RemoteSettings.GetInt(key, defaultValue);

        public long GetLong(string key, long defaultValue = 0) => RemoteSettings.GetLong(key, defaultValue);

        public string GetString(string key, string defaultValue = "") => RemoteSettings.GetString(key, defaultValue);

        public bool GetBool(string key, bool defaultValue = false) => RemoteSettings.GetBool(key, defaultValue);

        public bool HasKey(string key) => RemoteSettings.HasKey(key);

        public string[] GetKeys() => RemoteSettings.GetKeys();

        public int GetCount() => RemoteSettings.GetCount();

        public bool WasLastUpdatedFromServer() => RemoteSettings.WasLastUpdatedFromServer();

        public void AddOnComplete(DidComplete<bool> handler) {
            // A null handler is rejected even after dispose, before the list is touched.
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            _onComplete?.Add(handler);
        }

        public void RemoveOnComplete(DidComplete<bool> handler) {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            _onComplete?.Remove(handler);
        }

        public void AddOnUpdate(Action handler) {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            _onUpdate?.Add(handler);
        }

        public void RemoveOnUpdate(Action handler) {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            _onUpdate?.Remove(handler);
        }

        public override string ToString() => "UnityRemoteSettingsManager{}";

        /// <summary>
        /// Unsubscribing first means the static events no longer reference this instance once the
        /// lists are gone.
        /// </summary>
        protected override void DoManagedDispose() {
            RemoteSettings.Completed -= OnCompleted;
            RemoteSettings.Updated -= OnUpdated;

            _onComplete?.Dispose();
            _onComplete = null;
            _onUpdate?.Dispose();
            _onUpdate = null;
        }

        private void OnCompleted(bool wasUpdatedFromServer, bool settingsChanged, int serverResponse) {
            // Any code other than 200, such as 304 or 500, becomes an error. The result still
            // carries wasUpdatedFromServer, while settingsChanged is not passed on.
            var error = serverResponse == 200
                ? null
                : new Error(SettingsErrorCode.domain, SettingsErrorCode.FETCH_REMOTE_SETTING_FAILED,
                    "Remote settings load failed, server response " + serverResponse, null);

            var result = new Result<bool>(wasUpdatedFromServer, error);
            // Every handler receives the same Result instance.
            _onComplete?.Invoke(handler => handler(result));
        }

        private void OnUpdated() {
            _onUpdate?.Invoke(InvokeOnUpdate);
        }

        private static void InvokeOnUpdate(Action handler) => handler();
    }
}

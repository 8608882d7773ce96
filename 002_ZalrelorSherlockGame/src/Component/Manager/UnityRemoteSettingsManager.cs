using System;
using System.Diagnostics.CodeAnalysis;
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
        public const int LOAD_FAILED = 1;
        public static readonly string domain = "Zalrelor.Sherlock.Game.Component.Manager.RemoteSettingsManager";

        private CallbackList<DidComplete<bool>> _onComplete = new CallbackList<DidComplete<bool>>();
        private CallbackList<Action> _onUpdate = new CallbackList<Action>();
        private IResult<bool> _result;

        public UnityRemoteSettingsManager() {
            RemoteSettings.Completed += OnCompleted;
            RemoteSettings.Updated += OnUpdated;
        }

        public void ForceUpdate() => RemoteSettings.ForceUpdate();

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

        protected override void DoManagedDispose() {
            RemoteSettings.Completed -= OnCompleted;
            RemoteSettings.Updated -= OnUpdated;

            _onComplete?.Dispose();
            _onComplete = null;
            _onUpdate?.Dispose();
            _onUpdate = null;
        }

        private void OnCompleted(bool wasUpdatedFromServer, bool settingsChanged, int serverResponse) {
            var error = serverResponse == 200
                ? null
                : new Error(domain, LOAD_FAILED, "Remote settings load failed, server response " + serverResponse, null);

            // Held only while the handlers run, as they read it through InvokeOnComplete.
            _result = new Result<bool>(wasUpdatedFromServer, error);
            _onComplete?.Invoke(InvokeOnComplete);
            _result = null;
        }

        private void OnUpdated() {
            _onUpdate?.Invoke(InvokeOnUpdate);
        }

        private void InvokeOnComplete(DidComplete<bool> handler) => handler(_result);

        private static void InvokeOnUpdate(Action handler) => handler();
    }
}

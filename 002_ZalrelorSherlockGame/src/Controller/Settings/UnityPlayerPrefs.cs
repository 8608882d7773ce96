/*
 * Implements IPlayerPrefs by forwarding each call unchanged to Unity's static PlayerPrefs, so
 * callers work through an interface instead of the static API. The class is marked as excluded
 * from code coverage.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Settings
{
    [ExcludeFromCodeCoverage]
    public class UnityPlayerPrefs : IPlayerPrefs
    {
        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public int GetInt(string key)
        {
            // Unity returns 0 for a key that does not exist; HasKey tells a missing key apart from
            // a stored 0.
            return PlayerPrefs.GetInt(key);
        }

        public void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public float GetFloat(string key)
        {
            return PlayerPrefs.GetFloat(key);
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }

        public void Save()
        {
            // Makes Unity write the modified preferences to storage now, instead of waiting until
            // the application quits.
            PlayerPrefs.Save();
        }
    }
}

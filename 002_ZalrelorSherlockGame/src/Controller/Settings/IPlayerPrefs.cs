/*
 * Key-value storage for ints, floats and strings, with key checks, deletion of one or all keys,
 * and an explicit Save call.
 */
namespace Zalrelor.Sherlock.Game.Controller.Settings
{
	public interface IPlayerPrefs
	{
		void SetInt(string key, int value);

		int GetInt(string key);

		void SetFloat(string key, float value);

		float GetFloat(string key);

		void SetString(string key, string value);

		string GetString(string key);

		bool HasKey(string key);

		void DeleteKey(string key);

		void DeleteAll();

		void Save();
	}
}

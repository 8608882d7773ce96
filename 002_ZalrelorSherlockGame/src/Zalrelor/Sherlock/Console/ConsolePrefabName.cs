/*
 * Holds the resource name used to load the console prefab.
 */
namespace Zalrelor.Sherlock.Console
{
	public class ConsolePrefabName
	{
		public const string CONSOLE = "DevConsole";
	}
}

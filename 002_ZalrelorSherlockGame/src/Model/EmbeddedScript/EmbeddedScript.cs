/*
 * Holds a non-empty Lua source string. ToString prints the whole code, and disposal drops it, so
 * code reads null afterwards.
 */
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.EmbeddedScript
{
	/// <inheritdoc />
	public class EmbeddedScript: Model, 
		IEmbeddedScript
	{
		private string _code;
		
		/// <param name="code">Lua code.</param>
		/// <exception cref="ArgumentNullOrEmptyException"></exception>
		public EmbeddedScript([NotNull] string code)
		{
			// Null and empty code both throw ArgumentNullOrEmptyException.
			if (string.IsNullOrEmpty(code)) throw new ArgumentNullOrEmptyException(nameof(code), code);
			_code = code;
		}

		/// <inheritdoc />
		public string code => _code;

		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(EmbeddedScript)}{{{nameof(code)}={code ?? "null"}}}";
		}
		
		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_code = null;
		}
	}
}

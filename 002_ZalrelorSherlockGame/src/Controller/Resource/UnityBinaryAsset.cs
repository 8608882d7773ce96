/*
 * Adapter exposing a Unity TextAsset's raw bytes, inheriting the null-checked asset and text
 * access from the text asset wrapper.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
	[ExcludeFromCodeCoverage]
	public class UnityBinaryAsset : UnityTextAsset, IBinaryAsset
	{
		public UnityBinaryAsset([NotNull] TextAsset textAsset)
			: base(textAsset) { }

		public byte[] bytes
		{
			get { return this._textAsset.bytes; }
		}
	}
}

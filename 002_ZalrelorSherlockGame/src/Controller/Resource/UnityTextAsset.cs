/*
 * Wraps a Unity TextAsset behind ITextAsset. It rejects a null asset at construction and forwards
 * text reads to it, and the protected field lets the binary subclass read bytes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
	[ExcludeFromCodeCoverage]
	public class UnityTextAsset : ITextAsset
	{
		[NotNull]
		protected readonly TextAsset _textAsset;

		public UnityTextAsset([NotNull] TextAsset textAsset)
		{
			if (textAsset == null) throw new ArgumentNullException("textAsset");

			this._textAsset = textAsset;
		}

		public string text
		{
			get { return this._textAsset.text; }
		}
	}
}

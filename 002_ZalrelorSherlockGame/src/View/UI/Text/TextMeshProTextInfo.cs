/*
 * Adapts a TextMesh Pro text-info object to ITextInfo, exposing only its line count, which is read
 * from the wrapped object on each access.
 */
using System.Diagnostics.CodeAnalysis;
using TMPro;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    [ExcludeFromCodeCoverage]
    public class TextMeshProTextInfo : ITextInfo
    {
        TMP_TextInfo _info;

        public TextMeshProTextInfo(TMP_TextInfo info)
        {
            _info = info;
        }

        public int lineCount => _info.lineCount;
    }
}

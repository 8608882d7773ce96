namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    /// <summary>
    /// Текст TextMeshPro.
    /// </summary>
    public interface IUITextMeshPro : IUIText
    {
        /// <summary>
        /// Получить информацию о тексте.
        /// </summary>
        /// <returns>Информация.</returns>
        ITextInfo GetTextInfo();
        
        /// <summary>
        /// Принудительное обновление меша.
        /// </summary>
        void ForceMeshUpdate();
    }
}

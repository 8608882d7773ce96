/*
 * Audio asset that adds Unity's AudioType and a soundtrack flag.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public interface IAudioAsset : IAsset
    {
        AudioType audioType { get; }
        
        bool isSoundtrack { get; }
    }
}

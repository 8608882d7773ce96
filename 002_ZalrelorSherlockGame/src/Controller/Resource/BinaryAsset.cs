/*
 * Exposes a byte array as an IBinaryAsset, returning the very array given to the constructor
 * without copying it.
 */
using Zalrelor.Sherlock.Game.Controller.Location;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public class BinaryAsset : IBinaryAsset
    {
        private readonly byte[] _bytes;

        public BinaryAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public byte[] bytes
        {
            get { return _bytes; }
        }
    }
}

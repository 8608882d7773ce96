/*
 * Hierarchy of save records for isometric views. IsoViewSaveData adds a position and a direction
 * to ViewSaveData, and IsoCharacterViewSaveData adds an animation name. The 2D and 3D character
 * records then add a variant string or a rotation. Each IsEquivalent override casts the other
 * record to its own type and chains to the base check. Two records are therefore equivalent only
 * when every field along the chain matches. SpineAnimatedIsoViewSaveData does not override
 * IsEquivalent, so its animation and loop are not compared.
 */
using System;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Model.SceneSave.SaveData
{
    public class IsoCharacter2DViewSaveData : IsoCharacterViewSaveData
    {
        public string variant;

        public override bool IsEquivalent(IEntrySaveData data)
        {
            var d = data as IsoCharacter2DViewSaveData;
            // The cast to this record's own type must succeed, so a record of a parent or sibling
            // type gives false even when the shared fields agree.
            return d != null && base.IsEquivalent(data) && d.variant == variant;
        }

        public override string ToString() => $"IsoViewSaveData{{isoPosition={isoPosition}, isoDirection={isoDirection}, isActive={isActive}, animation={animation.GetStringRepresentation()}, variant={variant.GetStringRepresentation()}}}";
    }

    public class IsoCharacter3DViewSaveData : IsoCharacterViewSaveData
    {
        public RotationSaveData rotation;

        public override bool IsEquivalent(IEntrySaveData data)
        {
            var d = data as IsoCharacter3DViewSaveData;
            // Rotation is compared through its own IsEquivalent rather than through Equals.
            return d != null && base.IsEquivalent(data) && d.rotation.IsEquivalent(rotation);
        }

        public override string ToString() => $"IsoViewSaveData{{isoPosition={isoPosition}, isoDirection={isoDirection}, rotation={rotation}, isActive={isActive}, animation={animation.GetStringRepresentation()}}}";
    }

    /// <summary>
    /// Adds the animation name, compared as a plain string, to the iso view fields; the 2D and 3D
    /// records build on this.
    /// </summary>
    public class IsoCharacterViewSaveData : IsoViewSaveData
    {
        public string animation;

        public override bool IsEquivalent(IEntrySaveData data)
        {
            var d = data as IsoCharacterViewSaveData;
            return d != null && base.IsEquivalent(data) && d.animation == animation;
        }

        public override string ToString() => $"IsoViewSaveData{{isoPosition={isoPosition}, isoDirection={isoDirection}, isActive={isActive}, animation={animation.GetStringRepresentation()}}}";
    }

    public class IsoViewSaveData : ViewSaveData
    {
        public PositionSaveData isoPosition;

        /// <summary>
        /// One of <see cref="IsoDirection"/>.
        /// </summary>
        public int isoDirection;

        public override bool IsEquivalent(IEntrySaveData data)
        {
            var d = data as IsoViewSaveData;
            // The base check already fails for input that is not a ViewSaveData; d is null here
            // only for a ViewSaveData that is not an IsoViewSaveData.
            return base.IsEquivalent(data) && d != null && isoDirection == d.isoDirection && isoPosition.Equals(d.isoPosition) && isActive == d.isActive;
        }

        /// <summary>
        /// The direction is stored as its int value so the field serializes as a number;
        /// GetIsoDirection casts it back as is.
        /// </summary>
        public void SetIsoDirection(IsoDirection value)
        {
            isoDirection = (int) value;
        }

        public IsoDirection GetIsoDirection()
        {
            return (IsoDirection) isoDirection;
        }

        public override string ToString() => $"IsoViewSaveData{{isoPosition={isoPosition}, isoDirection={isoDirection}, isActive={isActive}}}";
    }

    public class SpineAnimatedIsoViewSaveData : IsoViewSaveData
    {
        public string animation;

        /// <summary>
        /// A byte flag: IsLoop treats only 1 as looping, so 0 or any other value reads as not
        /// looping.
        /// </summary>
        public byte loop;

        public bool IsLoop() => loop == 1;

        public override string ToString() => $"IsoViewSaveData{{isoPosition={isoPosition}, isoDirection={isoDirection}, isActive={isActive}, animation={animation.GetStringRepresentation()}, loop={loop}}}";
    }
}

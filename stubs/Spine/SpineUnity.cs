// Stand-in for Spine's Unity runtime (skeletal animation, rendering): the data asset, the
// components that hold a skeleton and its animation state, and a bone follower attribute. Nothing
// is drawn. The placeholder data asset lists what a Spine export would hold (bones, skins,
// animations with their durations and events), since the art itself is missing.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public interface ISkeletonComponent
    {
        SkeletonDataAsset SkeletonDataAsset { get; }

        Skeleton Skeleton { get; }
    }

    public interface ISkeletonAnimation
    {
        Skeleton Skeleton { get; }
    }

    public interface IAnimationStateComponent
    {
        AnimationState AnimationState { get; }
    }

    public delegate void SkeletonRendererDelegate(SkeletonRenderer skeletonRenderer);

    /// <summary>Marks a field that holds a bone name of the skeleton named by dataField.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineBone : PropertyAttribute
    {
        /// <summary>
        /// Keeps none of its arguments; Spine's attribute stores them for the inspector's bone
        /// picker.
        /// </summary>
        public SpineBone(string startsWith = "", string dataField = "", bool includeInHierarchy = false)
        {
        }
    }

    public class AtlasAssetBase : ScriptableObject
    {
        public virtual void Clear()
        {
        }
    }

    public class SkeletonDataAsset : ScriptableObject
    {
        [Serializable]
        public class EventInfo
        {
            public string name;
            public float time;
        }

        [Serializable]
        public class AnimationInfo
        {
            public string name;
            public float duration;
            public EventInfo[] events;
        }

        [Serializable]
        public class BoneInfo
        {
            public string name;
            public float x;
            public float y;
            public float rotation;
        }

        public AtlasAssetBase[] atlasAssets = new AtlasAssetBase[0];
        public float defaultMix;
        public BoneInfo[] bones = new BoneInfo[0];
        public string[] skins = new string[0];
        public AnimationInfo[] animations = new AnimationInfo[0];

        private SkeletonData _skeletonData;
        private AnimationStateData _stateData;

        /// <summary>Drops the loaded data, so that the next GetSkeletonData reads the asset again.</summary>
        public void Clear()
        {
            _skeletonData = null;
            _stateData = null;
        }

        /// <summary>
        /// Spine reads the exported skeleton file and its atlases here and may return null; this
        /// stub builds the data from the asset's own lists, ignores quiet, and keeps the result
        /// until Clear.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (_skeletonData != null) return _skeletonData;

            var data = new SkeletonData();
            foreach (var bone in bones ?? new BoneInfo[0])
                data.Bones.Add(new BoneData(bone.name) { X = bone.x, Y = bone.y, Rotation = bone.rotation });
            foreach (var skin in skins ?? new string[0])
                data.Skins.Add(new Skin(skin));
            foreach (var info in animations ?? new AnimationInfo[0])
            {
                var animation = new Animation(info.name, info.duration);
                foreach (var e in info.events ?? new EventInfo[0])
                    animation.events.Add(new Event(e.time, new EventData(e.name)));
                data.Animations.Add(animation);
            }

            return _skeletonData = data;
        }

        public AnimationStateData GetAnimationStateData()
        {
            return _stateData ?? (_stateData = new AnimationStateData(GetSkeletonData(false)) { DefaultMix = defaultMix });
        }

        /// <summary>A skeleton of this data, flipped and with its skin as a component's initial settings ask.</summary>
        internal Skeleton NewSkeleton(string initialSkinName, bool initialFlipX, bool initialFlipY)
        {
            var skeleton = new Skeleton(GetSkeletonData(false))
            {
                ScaleX = initialFlipX ? -1 : 1,
                ScaleY = initialFlipY ? -1 : 1
            };
            if (!string.IsNullOrEmpty(initialSkinName)) skeleton.SetSkin(initialSkinName);
            return skeleton;
        }
    }

    /// <summary>Holds the skeleton made from its data asset.</summary>
    public class SkeletonRenderer : MonoBehaviour, ISkeletonComponent
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public bool initialFlipX;
        public bool initialFlipY;

        [NonSerialized] public bool valid;
        [NonSerialized] public Skeleton skeleton;

        public event SkeletonRendererDelegate OnRebuild;

        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public virtual void Awake()
        {
            Initialize(false);
        }

        /// <summary>Makes the skeleton, once, or again with overwrite; without a data asset it stays invalid.</summary>
        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;

            valid = false;
            skeleton = null;
            if (skeletonDataAsset == null) return;

            skeleton = skeletonDataAsset.NewSkeleton(initialSkinName, initialFlipX, initialFlipY);
            valid = true;
            OnRebuild?.Invoke(this);
        }

        /// <summary>Would build the mesh; nothing is drawn here.</summary>
        public virtual void LateUpdate()
        {
        }
    }

    /// <summary>A skeleton with an animation state, updated each frame by the frame loop.</summary>
    public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation, IAnimationStateComponent
    {
        [NonSerialized] public AnimationState state;

        public string AnimationName;
        public bool loop;
        public float timeScale = 1;

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        public static SkeletonAnimation AddToGameObject(GameObject gameObject, SkeletonDataAsset skeletonDataAsset)
        {
            var component = gameObject.AddComponent<SkeletonAnimation>();
            component.skeletonDataAsset = skeletonDataAsset;
            component.Initialize(false);
            return component;
        }

        public override void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;

            base.Initialize(overwrite);
            state = null;
            if (!valid) return;

            state = new AnimationState(skeletonDataAsset.GetAnimationStateData());
            if (!string.IsNullOrEmpty(AnimationName)) state.SetAnimation(0, AnimationName, loop);
        }

        public virtual void Update()
        {
            Update(Time.deltaTime);
        }

        /// <summary>
        /// Spine also updates the skeleton and its world transforms here and raises UpdateLocal,
        /// UpdateWorld and UpdateComplete; none of that happens in this stub.
        /// </summary>
        public virtual void Update(float deltaTime)
        {
            if (!valid || state == null) return;

            state.Update(deltaTime * timeScale);
            state.Apply(skeleton);
        }
    }

    /// <summary>The UI form of SkeletonAnimation, drawn as a UI graphic.</summary>
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic, ISkeletonComponent, ISkeletonAnimation,
        IAnimationStateComponent
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public bool initialFlipX;
        public bool initialFlipY;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1;

        private Skeleton _skeleton;
        private AnimationState _state;

        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;

        public bool IsValid => _skeleton != null;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return _skeleton;
            }
        }

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return _state;
            }
        }

        public void Initialize(bool overwrite)
        {
            if (IsValid && !overwrite) return;

            _skeleton = null;
            _state = null;
            if (skeletonDataAsset == null) return;

            _skeleton = skeletonDataAsset.NewSkeleton(initialSkinName, initialFlipX, initialFlipY);
            _state = new AnimationState(skeletonDataAsset.GetAnimationStateData());
            if (!string.IsNullOrEmpty(startingAnimation)) _state.SetAnimation(0, startingAnimation, startingLoop);
        }

        public virtual void Update()
        {
            Update(Time.deltaTime);
        }

        public virtual void Update(float deltaTime)
        {
            if (!IsValid) return;

            _state.Update(deltaTime * timeScale);
            _state.Apply(_skeleton);
        }
    }
}

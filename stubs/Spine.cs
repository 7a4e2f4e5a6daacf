// Stand-in for Spine's Unity runtime, which no registry serves. Only the members the Spine example
// scripts call; no skeleton data is loaded, so a bone is made on its first look-up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Bone
    {
        public float X, Y;

        public void SetPosition(Vector3 position)
        {
            X = position.x;
            Y = position.y;
        }
    }

    public class Skeleton
    {
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        public bool FlipX;

        public Bone FindBone(string boneName)
        {
            Bone bone;
            if (!bones.TryGetValue(boneName, out bone))
                bones[boneName] = bone = new Bone();
            return bone;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Skeleton Skeleton = new Skeleton();
    }

    // Names the field holding the skeleton whose bones the editor offers.
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineBoneAttribute : Attribute
    {
        public SpineBoneAttribute(string dataField = "") { }
    }
}

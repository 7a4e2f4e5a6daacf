using UnityEngine;

namespace Spine.Unity.Examples {
	#pragma warning disable 0219

	public class SpineboyTargetController : MonoBehaviour {
		public SkeletonAnimation skeletonAnimation;
		[SpineBone(dataField: "skeletonAnimation")]
		public string boneName;
		public Camera camera;


		// Crosshair bone.
		Bone bone;

		void OnValidate () {
			if (skeletonAnimation == null)
				skeletonAnimation = this.GetComponent<SkeletonAnimation>();
		}

		void Start () {
			// Looked up once, so changing boneName later has no effect.
			bone = skeletonAnimation.Skeleton.FindBone(boneName);
		}

		void Update () {
			// mouse viewport position
			Vector3 mousePos = Input.mousePosition;

			// world position of mouse
			Vector3 mouseWorldPos = camera.ScreenToWorldPoint(mousePos);

			// convert that to a local position info the skeletonUtility's bone's parent.
			Vector3 skeletonSpacePoint = skeletonAnimation.transform.InverseTransformPoint(mouseWorldPos);
			// Mirroring x on a flipped skeleton keeps the bone under the cursor.
			if (skeletonAnimation.Skeleton.FlipX)
				skeletonSpacePoint.x *= -1;

			// Overrides the crosshair bone's position every frame.
			bone.SetPosition(skeletonSpacePoint);
		}
	}
}

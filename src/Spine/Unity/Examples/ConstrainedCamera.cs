/*
 * Follows a target at an offset and limits the goal to the min–max box on each axis. It eases
 * toward that goal in LateUpdate, after other movement has run.
 */
using UnityEngine;

namespace Spine.Unity.Examples
{
	public class ConstrainedCamera : MonoBehaviour
	{
		public Transform target;    // Target to follow
		public Vector3 offset;      // Add this value to camera follow position
		public Vector3 min, max;    // Camera bounds
		public float smoothing = 5f;

		void LateUpdate()
		{
			Vector3 newPosition = target.position + offset;
			newPosition.x = Mathf.Clamp(newPosition.x, min.x, max.x);
			newPosition.y = Mathf.Clamp(newPosition.y, min.y, max.y);
			newPosition.z = Mathf.Clamp(newPosition.z, min.z, max.z);

			// The blend fraction is smoothing times deltaTime: at 5 and 60 fps it is about 0.083
			// of the remaining distance per frame, and a value of 1 or more snaps to the goal.
			transform.position = Vector3.Lerp(transform.position, newPosition, smoothing * Time.deltaTime);
		}
	}
}

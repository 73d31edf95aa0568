// Stand-in for the Lean Touch library (namespace Lean); it is not the library. It holds what Ball
// calls, written from that use: the tap event, which the host raises, and a finger's point in the world.
using System;
using UnityEngine;

namespace Lean {

	public static class LeanTouch {
		public static Action<LeanFinger> OnFingerTap;
	}

	/// <summary>A finger at a screen position, in pixels from the bottom left.</summary>
	public class LeanFinger {
		float x, y;

		public LeanFinger (float x, float y) { this.x = x; this.y = y; }

		/// <summary>
		/// The world point distance ahead of the main camera under this finger, in a plain perspective
		/// view from the camera's position.
		/// </summary>
		public Vector3 GetWorldPosition (float distance) {
			Camera camera = Camera.main;
			float half = (float)Math.Tan (camera.fieldOfView * Math.PI / 360) * distance;
			return camera.transform.position + new Vector3 ((2 * x / Screen.width - 1) * half * Screen.width / Screen.height, (2 * y / Screen.height - 1) * half, distance);
		}
	}
}

/*
 * Each frame, reads the named input axis and buttons and passes them to the model's Try methods;
 * the model decides whether each action happens.
 */
using UnityEngine;

namespace Spine.Unity.Examples {
	public class SpineboyBeginnerInput : MonoBehaviour {
		public SpineboyBeginnerModel model;

		public string horizontalAxis = "Horizontal";
		public string attackButton = "Fire1";
		public string jumpButton = "Jump";

		void OnValidate () {
			if (model == null)
				model = this.GetComponent<SpineboyBeginnerModel>();
		}

		void Update () {
			if (model == null)
				return;

			float horizontal = Input.GetAxisRaw(horizontalAxis);
			model.TryMove(horizontal);

			// Attack uses GetButton, so TryShoot is asked for every frame the button is held; jump
			// uses GetButtonDown, so it fires only on the press frame.
			if (Input.GetButton(attackButton))
				model.TryShoot();

			if (Input.GetButtonDown(jumpButton))
				model.TryJump();
		}
	}
}

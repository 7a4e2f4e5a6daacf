// Stand-in for the Spine example's character model, written from SpineboyBeginnerInput, its one
// caller: it keeps the character's state, facing and shots, without animating anything.
using UnityEngine;

namespace Spine.Unity.Examples
{
    public enum SpineboyBodyState { Idle, Running, Jumping }

    public class SpineboyBeginnerModel : MonoBehaviour
    {
        public SpineboyBodyState state;
        public bool facingLeft;
        public float speed;
        public float shootInterval = 0.12f;
        public float jumpDuration = 1f;
        public int shotsFired;

        float lastShotTime = float.NegativeInfinity;
        float jumpEndTime;

        public void TryMove(float speed)
        {
            this.speed = speed;
            if (speed != 0)
                facingLeft = speed < 0;
            if (state != SpineboyBodyState.Jumping)
                state = speed == 0 ? SpineboyBodyState.Idle : SpineboyBodyState.Running;
        }

        public void TryShoot()
        {
            if (Time.time - lastShotTime < shootInterval)
                return;
            lastShotTime = Time.time;
            shotsFired++;
        }

        public void TryJump()
        {
            if (state == SpineboyBodyState.Jumping)
                return;
            state = SpineboyBodyState.Jumping;
            jumpEndTime = Time.time + jumpDuration;
        }

        void Update()
        {
            if (state == SpineboyBodyState.Jumping && Time.time >= jumpEndTime)
                state = speed == 0 ? SpineboyBodyState.Idle : SpineboyBodyState.Running;
        }
    }
}

/*
 * Ground block that falls under physics. When it first touches a tile or the ground, it shakes the
 * camera, plays a drop sound and locks itself in place as a kinematic, fully frozen body.
 */
using UnityEngine;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using EazyTools.SoundManager;

namespace PelsaDex.JumpyTetris
{
    public class DeployableGround : MonoBehaviour
    {
        protected Rigidbody rb;

        public ShakePreset dropCameraShakePreset;
        public AudioClip dropSound;

        // Use this for initialization
        void Start()
        {
            rb = GetComponent<Rigidbody>();
        }

        // Update is called once per frame
        void Update()
        {

        }
        void OnCollisionEnter(Collision collision)
        {
            // Only objects tagged Tile or Ground stop it. Collisions with anything else leave it
            // moving.
            if (collision.gameObject.tag == "Tile" || collision.gameObject.tag == "Ground")
            {
                ProCamera2DShake.Instance.Shake(dropCameraShakePreset);
                SoundManager.PlaySound(dropSound);
                // Velocity is zeroed before the body turns kinematic, so it stops where it hit.
                rb.velocity = Vector2.zero;
                rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                rb.isKinematic = true;
            }
        }

    }
}

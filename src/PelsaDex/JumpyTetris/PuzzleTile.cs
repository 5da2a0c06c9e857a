/*
 * Base class for a falling puzzle brick. A spawned brick starts kinematic and massless, with its
 * colliders off, held under the spawner. While held, it takes swipes from input to rotate, shift
 * by 0.8 units or drop, and Update pushes it back inside the walls. Dropping releases it to fall
 * straight down, unparents it and enables collisions. Its first hit on a tile or the ground
 * freezes it and tells the spawner to spawn the next brick. Subclasses supply only RotateTile.
 */
using UnityEngine;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using EazyTools.SoundManager;

namespace PelsaDex.JumpyTetris
{
    public abstract class PuzzleTile : MonoBehaviour, ISwipeListener
    {
        [HideInInspector]
        public BrickSpawner brickSpawner;

/// <summary>
/// Visual child that is cloned for the shift-trail afterimages.
/// </summary>
public Transform model;
        protected Rigidbody rb;
        protected Collider[] colliders;
        /// <summary>
        /// Rotation step from 0 to 3, advanced by each subclass's RotateTile.
        /// </summary>
        protected int orientation;
        protected SpriteRenderer renderer;
        protected bool hasLanded = false;
/// <summary>
/// Trail materials: 200 goes on the copy nearest the brick and 50 on the farthest.
/// </summary>
public Material transparentMaterial200;
        public Material transparentMaterial150;
        public Material transparentMaterial100;
        public Material transparentMaterial50;

        public abstract void RotateTile();


        public float dropSpeed = 1;
        protected bool onHold = true;
        /// <summary>
        /// Real mass kept aside. Start sets the mass to 0, and OnCollisionEnter restores this value
        /// when a Player-tagged object collides.
        /// </summary>
        float originalMass;

        public AudioClip dropSound;

        public ShakePreset dropCameraShakePreset;

        /// <summary>
        /// Read by the player to tell a landed brick from a falling one.
        /// </summary>
        public bool brickTouchGround
        {
            get
            {
                return hasLanded;
            }
        }
        // Use this for initialization
        void Start()
        {
            renderer = GetComponent<SpriteRenderer>();
            rb = GetComponent<Rigidbody>();
            rb.isKinematic = true;
            orientation = 0;
            originalMass = rb.mass;
            rb.mass = 0;
            colliders = GetComponents<Collider>();
            // Colliders stay off while the brick is held, so it cannot hit the player or other
            // pieces before it drops.
            DisableColliders(colliders);

        }
        void Update()
        {
            if (onHold)
            {
                // Each frame while held, a sprite overlapping a wall moves one 0.8 step inward. A
                // deeper overlap therefore takes several frames to clear.
                if (renderer.bounds.min.x < GameController.instance.environment.wallLeft.renderer.bounds.max.x)
                {
                    ShiftTileRight();
                }
                else if (renderer.bounds.max.x > GameController.instance.environment.wallRight.renderer.bounds.min.x)
                {
                    ShiftTileLeft();
                }
            }

        }
        public virtual void DropTile()
        {
            // Ignored unless the game is playing, in which case the brick stays held.
            if (GameManager.instance.gameStatus != GameStatus.playing)
                return;
            rb.isKinematic = false;
            rb.velocity = Vector2.down * dropSpeed;
            // X, z and rotation are frozen, so the brick falls straight down in its current
            // orientation.
            rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            onHold = false;
            // Unparented so it no longer follows the spawner, which tracks the camera.
            transform.SetParent(null);
            EnableColliders(colliders);

        }
        public virtual void ShiftTileLeft()
        {
            transform.position = new Vector3(transform.position.x - 0.8F, transform.position.y, transform.position.z);
        }
        public virtual void ShiftTileRight()
        {
            transform.position = new Vector3(transform.position.x + 0.8F, transform.position.y, transform.position.z);
        }
        void ShowShadowTrail(float direction)
        {
            // Spawns four copies of the model behind the move, at 0.8, 0.6, 0.4 and 0.2 units
            // opposite the swipe, with z offsets from +0.4 down to +0.1, each destroyed after 0.3
            // s. Example: a right swipe passes 1, which is negated to -1, so the farthest copy
            // sits 0.8 left of the already shifted brick.
            float duration = 0.3f;
            direction = direction * -1;
Vector3 pos1 = new Vector3(model.position.x + direction * 0.8f, model.position.y, model.position.z + 0.4f);
            Vector3 pos2 = new Vector3(model.position.x + direction * 0.6f, model.position.y, model.position.z + 0.3f);
            Vector3 pos3 = new Vector3(model.position.x + direction * 0.4f, model.position.y, model.position.z + 0.2f);
            Vector3 pos4 = new Vector3(model.position.x + direction * 0.2f, model.position.y, model.position.z + 0.1f);

            GameObject shadow1 = Instantiate(model.gameObject, pos1, model.rotation);
            MeshRenderer shadow1Render = shadow1.GetComponent<MeshRenderer>();
            shadow1Render.material = transparentMaterial50;
            Destroy(shadow1, duration);

            GameObject shadow2 = Instantiate(model.gameObject, pos2, model.rotation);
            MeshRenderer shadow2Render = shadow2.GetComponent<MeshRenderer>();
            shadow2Render.material = transparentMaterial100;
            Destroy(shadow2, duration);

            GameObject shadow3 = Instantiate(model.gameObject, pos3, model.rotation);
            MeshRenderer shadow3Render = shadow3.GetComponent<MeshRenderer>();
            shadow3Render.material = transparentMaterial150;
            Destroy(shadow3, duration);


            GameObject shadow4 = Instantiate(model.gameObject, pos4, model.rotation);
            MeshRenderer shadow4Render = shadow4.GetComponent<MeshRenderer>();
            shadow4Render.material = transparentMaterial200;
            Destroy(shadow4, duration);
        }
        public virtual void ShiftTileUp()
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.8F, transform.position.z);
        }
        public virtual void ShiftTileDown()
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.8F, transform.position.z);
        }
        public void GetSwipe(SwipeDirection swipeDirection)
        {
            // Input is handed to the next brick only when this one lands, so swipes between the
            // drop and the landing arrive here and are ignored.
            if (!onHold) return;
            switch (swipeDirection)
            {
                case SwipeDirection.up:
                    RotateTile();
                    break;
                case SwipeDirection.down:
                    DropTile();
                    break;
                case SwipeDirection.left:
                    ShiftTileLeft();
                    ShowShadowTrail(-1);
                    break;
                case SwipeDirection.right:
                    ShiftTileRight();
                    ShowShadowTrail(1);
                    break;
            }
        }
        void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "Tile" || collision.gameObject.tag == "Ground")
            {
                // Only the first contact with a tile or the ground lands the brick and triggers
                // the next spawn; later hits are ignored.
                if (!hasLanded)
                {
                    rb.velocity = Vector2.zero;
                    rb.isKinematic = true;
                    brickSpawner.LastBrickTouchGround();
                    hasLanded = true;

                    ProCamera2DShake.Instance.Shake(dropCameraShakePreset);
                    SoundManager.PlaySound(dropSound);
                }

            }
            if (collision.gameObject.tag == "Player")
            {
                rb.mass = originalMass;
            }
        }
        void EnableColliders(Collider[] colliders)
        {
            foreach (Collider collider in colliders)
            {
                collider.enabled = true;
            }
        }
        void DisableColliders(Collider[] colliders)
        {
            foreach (Collider collider in colliders)
            {
                collider.enabled = false;
            }
        }
    }
}

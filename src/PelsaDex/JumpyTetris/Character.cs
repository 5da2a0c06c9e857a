/*
 * Player character that bounces continuously between walls on a Rigidbody. Each collision is
 * classified by the side of the sphere it hits: a falling brick on top kills the player, walls
 * flip the horizontal direction, and ground underneath triggers another impulse bounce. Pausing
 * freezes every position axis and saves the velocity, which FixedUpdate restores on the first
 * playing step after Unpause. Death by lava or by a brick throws the body toward the camera and
 * ends the game. Reincarnate drops the body back in from above the camera until it lands and is
 * alive again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using EazyTools.SoundManager;

namespace PelsaDex.JumpyTetris
{
    public class Character : MonoBehaviour, IPausableObject, IStartableObject
    {

        public Transform model3d;
        public Vector3 lookRightEuler;
        public Vector3 lookLeftEuler;
        public GameObject fireParticle;
        public Vector2 bounceForce = new Vector2(1, 1);
        public ShakePreset playerDieShakePreset;

        public Animator anim;
        [HideInInspector]
        public CauseOfDeath causeOfDeath;

        public AudioClip bounceSound;
        public AudioClip animalSound;
        public AudioClip burnedSound;
        PlayerStatus playerStatus;
        float direction;
        Rigidbody rb;
        SphereCollider collider;
        bool restoreVelocity;
        /// <summary>
        /// Velocity from the last playing FixedUpdate, sampled before the physics step resolves
        /// collisions. SetDirection mirrors its x so that a wall hit keeps the pre-impact speed.
        /// Example: (-3, 2) with a new direction of 1 gives (3, 2).
        /// </summary>
        Vector2 rbVelocity;
        float bounceCooldown;
        /// <summary>
        /// Physics time of the last bounce; FixedUpdate and BounceUp both compare against it.
        /// </summary>
        float lastBounceTime;
        int jumpAnimHash = Animator.StringToHash("Jump");

        Vector2 savedVelocity = Vector2.zero;


        void Start()
        {
            GameController.instance.pauseableObjects.Add(this);
            rb = GetComponent<Rigidbody>();
            collider = GetComponent<SphereCollider>();
            direction = 1;
            playerStatus = PlayerStatus.alive;
            StartCoroutine(PlayAnimalSound());
            Pause();

        }

        // Update is called once per frame
        void Update()
        {

        }
        void FixedUpdate()
        {
            if (GameManager.instance.gameStatus != GameStatus.playing)
                return;
            if (restoreVelocity)
            {
                rb.velocity = savedVelocity;
                restoreVelocity = false;
            }
            else
            {
                rbVelocity = rb.velocity;
            }
            // When 0.2 s have passed without a bounce and horizontal velocity is exactly zero, the
            // body has stalled and gets a fresh bounce. It is skipped only when the constraints
            // match Pause's full freeze.
            if (Time.fixedTime - lastBounceTime > 0.2f)
            {
                if (rb.velocity.x == 0)
                {
                    if (rb.constraints != (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ))
                        BounceUp();
                }
            }

        }
        void OnCollisionEnter(Collision collision)
        {
            DetectCollision(collision);
        }
        void OnCollisionStay(Collision collision)
        {
        }

        void DetectCollision(Collision collision)
        {
            Side4 contactSide = DetermineContactSide(collision);


            switch (contactSide)
            {
                case Side4.top:
                    // A brick that has not landed yet crushes the player; a landed brick above
                    // does nothing.
                    if (!collision.transform.GetComponent<PuzzleTile>().brickTouchGround)
                        DieByBrick();
                    break;
                case Side4.left:
                    SetDirection(1);
                    ResetBounceCooldown();
                    break;
                case Side4.right:
                    SetDirection(-1);
                    ResetBounceCooldown();
                    break;
                case Side4.bottom:
                    if (playerStatus == PlayerStatus.alive)
                    {
                        BounceUp();
                    }
                    else if (playerStatus == PlayerStatus.reincarnating)
                    {
                        // While reincarnating, the first ground contact schedules the return to
                        // normal play 0.3 s later.
                        Invoke("ReincarnateTouchDown", 0.3F);
                    }
                    break;
            }
        }
        void OnTriggerEnter(Collider other)
        {
            // Lava is recognised by object name, so the trigger object must be named exactly Lava.
            if (other.gameObject.name == "Lava")
            {
                DieByLava();
            }

        }
        void BounceUp(bool forceBounce = false)
        {
            // forceBounce skips the once-per-physics-step guard. Otherwise a second call in the
            // same fixed step, for example from FixedUpdate and then a collision, is ignored.
            if (forceBounce)
            {

            }
            else if (lastBounceTime == Time.fixedTime)
            {
                return;
            }
            // Velocity is cleared first so that every bounce follows the same impulse-driven arc,
            // whatever the prior motion.
            rb.velocity = Vector2.zero;
            rb.AddForce(new Vector2(bounceForce.x * direction, bounceForce.y), ForceMode.Impulse);
            SoundManager.PlaySound(bounceSound, 0.5f);
            lastBounceTime = Time.fixedTime;
            ResetBounceCooldown();

        }
        void ResetBounceCooldown()
        {
            bounceCooldown = 0;
        }
        void SetDirection(float newDirection)
        {
            direction = newDirection;
            rb.velocity = new Vector2(Mathf.Abs(rbVelocity.x) * newDirection, rbVelocity.y);
            if (direction > 0)
            {
                model3d.rotation = Quaternion.Euler(lookRightEuler);
            }

            else if (direction < 0)
            {
                model3d.rotation = Quaternion.Euler(lookLeftEuler);
            }
        }

        Side4 DetermineContactSide(Collision collision)
        {
            Side4 side = Side4.top;
            // Compares the first contact point's 2D distance to four probe points: the top and
            // bottom of the collider bounds at the centre x, and the left and right at the centre
            // y. The nearest probe wins, and ties keep the earlier side in the order top, bottom,
            // left, right. Example: with the centre at (0,0) and bounds of ±0.5, a contact at
            // (0.45,-0.1) is 0.11 from the right probe and 0.60 from the bottom probe, so the side
            // is right.
            float distance = Vector2.Distance(collision.contacts[0].point, new Vector2(transform.position.x, collider.bounds.max.y));

            //determine bottom distance
            float newDistance = Vector2.Distance(collision.contacts[0].point, new Vector2(transform.position.x, collider.bounds.min.y));
            if (distance > newDistance)
            {
                distance = newDistance;
                side = Side4.bottom;
            }
            newDistance = Vector2.Distance(collision.contacts[0].point, new Vector2(collider.bounds.min.x, transform.position.y));
            if (distance > newDistance)
            {
                distance = newDistance;
                side = Side4.left;
            }
            newDistance = Vector2.Distance(collision.contacts[0].point, new Vector2(collider.bounds.max.x, transform.position.y));
            if (distance > newDistance)
            {
                distance = newDistance;
                side = Side4.right;
            }

            Debug.Log("Contact point on " + side + " at " + Time.fixedTime);
            return side;
        }


        void DieByLava()
        {
            causeOfDeath = CauseOfDeath.dieByLava;
            fireParticle.SetActive(true);
            // With the collider off, no further collisions or lava triggers fire during the death
            // flight.
            collider.enabled = false;
            // The launch direction points from the player toward the camera, raised by 3 units,
            // then normalised and scaled to an impulse of 8. Constraints are cleared so the body
            // can tumble.
            Vector3 dieVector = Camera.main.transform.position - transform.position;
            dieVector.y += 3;
            rb.constraints = RigidbodyConstraints.None;
            rb.AddForce(dieVector.normalized * 8, ForceMode.Impulse);
            SoundManager.PlaySound(burnedSound);

            PlayerDie();
        }
        void DieByBrick()
        {
            causeOfDeath = CauseOfDeath.dieByBrick;
            collider.enabled = false;
            Vector3 dieVector = Camera.main.transform.position - transform.position;
            dieVector.y += 3;
            rb.constraints = RigidbodyConstraints.None;
            rb.AddForce(dieVector.normalized * 8, ForceMode.Impulse);
            PlayerDie();
        }
        void PlayerDie()
        {
            ProCamera2DShake.Instance.Shake(playerDieShakePreset);
            playerStatus = PlayerStatus.die;
            collider.material = null;
            GameManager.instance.GameOver();
        }

        public void Reincarnate()
        {
            // Places the body 5 units above the camera at x 0 with gravity off, sinking at 0.5 per
            // second until a bottom contact. Only rotation and z stay locked.
            playerStatus = PlayerStatus.reincarnating;
            rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;

            Vector3 newPos = new Vector3(0, Camera.main.transform.position.y + 5, 0);
            model3d.rotation = Quaternion.Euler(lookRightEuler);
            transform.position = newPos;
            rb.useGravity = false;

            rb.velocity = Vector2.down * 0.5f;
            collider.enabled = true;
            direction = 1;
            fireParticle.SetActive(false);


        }
        void ReincarnateTouchDown()
        {
            rb.useGravity = true;
            playerStatus = PlayerStatus.alive;
            GameManager.instance.Reincarnated();
        }

        IEnumerator PlayAnimalSound()
        {
            while (true)
            {
                yield return new WaitForSeconds(10);
                SoundManager.PlaySound(animalSound);
            }
        }

        public void Pause()
        {
            // The velocity is saved before freezing. FixedUpdate does nothing outside the playing
            // state, so the restore happens on the first playing step after Unpause.
            savedVelocity = rb.velocity;
            rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
        }

        public void Unpause()
        {
            rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            restoreVelocity = true;
            anim.SetBool(jumpAnimHash, true);
        }

        public void StartOperation(bool reset = true)
        {
            // The 3.5 s delay lands half a second after the camera tween and the first brick
            // spawn, which both take 3 s.
            Invoke("Unpause", 3.5f);

        }

        public void StopOperation()
        {
            Pause();
        }
    }
}

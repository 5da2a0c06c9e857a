/*
 * Camera that starts at a presentation viewpoint and moves into gameplay. Start records the placed
 * transform as the game pose, jumps to the view pose and disables ProCamera2D. StartOperation
 * tweens back to the game pose over 3 seconds and only then re-enables ProCamera2D. Start must run
 * before the spawner reads gamePosition. Pause and Unpause toggle ProCamera2D.
 */
using UnityEngine;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;

namespace PelsaDex.JumpyTetris
{
    public class GameCamera : MonoBehaviour, IStartableObject, IPausableObject
    {
        public Vector3 viewPosition;
        public Vector3 viewRotation;

        [HideInInspector]
        public Vector3 gamePosition;
        [HideInInspector]
        public Vector3 gameRotation;
        ProCamera2D proCamera2D;

        void Start()
        {
            proCamera2D = GetComponent<ProCamera2D>();
            // ProCamera2D stays off until the 3 s tween finishes, so it cannot move the camera in
            // the meantime.
            proCamera2D.enabled = false;
            gamePosition = transform.position;
            gameRotation = transform.eulerAngles;
            transform.position = viewPosition;
            transform.eulerAngles = viewRotation;
            GameController.instance.pauseableObjects.Add(this);
        }

        void EnableProCamera2D()
        {
            proCamera2D.enabled = true;
        }
        public void StartOperation(bool reset = true)
        {
            transform.DOMove(gamePosition, 3);
            transform.DORotate(gameRotation, 3);
            Invoke("EnableProCamera2D", 3);
        }

        public void StopOperation()
        {
        }

        public void Pause()
        {
            
            proCamera2D.enabled = false;
        }

        
        public void Unpause()
        {
            proCamera2D.enabled = true;
        }
    }
}

// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the camera follows its targets'
// height while enabled; a shake is only logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        public List<Transform> CameraTargets = new List<Transform>();
        /// <summary>
        /// How far above its targets' mean height the camera stays, in world units.
        /// </summary>
        public float OffsetY;

        public void AddCameraTarget(Transform targetTransform)
        {
            CameraTargets.Add(targetTransform);
        }

        public void RemoveCameraTarget(Transform targetTransform)
        {
            CameraTargets.Remove(targetTransform);
        }

        void LateUpdate()
        {
            if (CameraTargets.Count == 0)
                return;
            Vector3 position = transform.position;
            transform.position = new Vector3(position.x, CameraTargets.Average(t => t.position.y) + OffsetY, position.z);
        }
    }

    public class ShakePreset : Object { }

    public class ProCamera2DShake : MonoBehaviour
    {
        public static ProCamera2DShake Instance;

        void Awake()
        {
            Instance = this;
        }

        public void Shake(ShakePreset preset)
        {
            System.Console.Error.WriteLine("shake: " + preset?.name);
        }
    }

    public enum PC2DAddOrRemoveCameraTarget { Add, Remove }
}

// Stand-in for the ProCamera2D camera asset: the camera component that keeps the targets it follows.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    // One followed transform.
    public class CameraTarget
    {
        public Transform TargetTransform;
    }

    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D _instance;

        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        // The camera in the scene.
        public static ProCamera2D Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<ProCamera2D>();
                }
                return _instance;
            }
        }

        public CameraTarget AddCameraTarget(Transform targetTransform)
        {
            CameraTarget target = new CameraTarget { TargetTransform = targetTransform };
            CameraTargets.Add(target);
            return target;
        }

        public void RemoveCameraTarget(Transform targetTransform)
        {
            CameraTargets.RemoveAll(t => t.TargetTransform == targetTransform);
        }
    }
}

using UnityEngine;

/// <summary>
/// Kart orientation axes with the velocity along each axis, plus overall speed.
/// </summary>
public struct FirstPipelineValue
{
        public Vector3 left;
        public Vector3 up;
        public Vector3 front;
        public float frontVel;
        public float leftVel;
        public float upVel;
        public float speed;
}

/*
 * Holds a serialized array of Vector3 path points, a private original position, and a public flag
 * recording whether that position has been set.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	public class EMove : MonoBehaviour
	{
        public Vector3[] paths;
        Vector3 originalPosition;
        public bool originalPositionSet;

        void Start()
        {
        }

        void Update()
        {


        }

        void OnDrawGizmos()
		{
        }

    }
}

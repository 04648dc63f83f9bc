/*
 * Spins its object about the z axis at 25 degrees per second, scaled by frame time.
 */
using UnityEngine;

public class HeroPieceXunzhuan : MonoBehaviour {



    private void Update()
    {
        float _speed = Time.deltaTime * 25;
        transform.Rotate(Vector3.forward * _speed);
    }

}

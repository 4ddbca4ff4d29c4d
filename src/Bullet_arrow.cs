/*
 * Moves the object along its own forward axis at bullet_speed units per second, every frame.
 */
using UnityEngine;

public class Bullet_arrow : MonoBehaviour {
    public float bullet_speed;
    Transform mytransform;
    void Awake() {
        mytransform = transform;
    }
    void Update() {
        mytransform.position += mytransform.forward * Time.deltaTime * bullet_speed;
    }
}

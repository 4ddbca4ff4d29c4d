/*
 * Pins its object's height to 0.002 every frame while keeping its own x and z, so it stays just
 * above y = 0.
 */
using UnityEngine;

public class Shadow_eagle : MonoBehaviour
{
    private Transform mytransform;
    private Vector3 shadowpos;
    void Awake()
    {
        mytransform = base.transform;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        shadowpos = mytransform.position;
        shadowpos[1] = 0.002f;
        mytransform.position = shadowpos;
    }
}

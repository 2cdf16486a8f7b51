/*
 * Moves the object along the world X axis at speed units per second every frame.
 */
using BattleRoyale.Management;
using UnityEngine;

public class CargoPlane : GameManager {
    public float speed = 10.0F;

    private AudioClip r_PlaneSFX {
        get { return GetComponent<AudioClip>(); }
    }

    // Update is called once per frame
    void Update() {
        transform.position += new Vector3(speed * Time.deltaTime, 0.0F, 0.0F);
    }
}

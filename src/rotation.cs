using UnityEngine;

public class rotation : MonoBehaviour {
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {

    }

    void FixedUpdate() {
        // Turns one degree per fixed step, so speed follows the physics timestep.
        transform.Rotate(Vector3.forward);
    }
}

/*
 * Follows the Player target at the offset measured at start. Each frame it eases toward that spot
 * with a Slerp step of five times the frame time, while keeping its starting rotation.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    private Vector3 _offset;
    public Transform Player;
    private Quaternion _rot;

    private void Start()
    {
        _offset = Player.position - transform.position;
        transform.LookAt(Player.transform);
        _rot = transform.rotation;
    }

    private void Update()
    {
        Vector3 moveV = this.Player.position - _offset;
        transform.position = Vector3.Slerp(transform.position, moveV, Time.deltaTime * 5);
        transform.rotation = _rot;
    }
}

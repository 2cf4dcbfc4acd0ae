using UnityEngine;

/// <summary>
/// Pans the camera with the arrow keys or W/A/S/D, speed units a second. It holds still while a
/// text field has set escButtons.isTyping, so typed letters do not move it.
/// </summary>
public class camMovement : MonoBehaviour
{
    public float speed = 10f;
    public escButtons esc;

    void Update()
    {
        if (esc.isTyping)
        {
            return;
        }
        Vector3 direction = new Vector3(0f, 0f, 0f);
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            direction.x -= 1f;
        }
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            direction.x += 1f;
        }
        if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            direction.y -= 1f;
        }
        if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
        {
            direction.y += 1f;
        }
        transform.position = transform.position + direction * (speed * Time.deltaTime);
    }
}

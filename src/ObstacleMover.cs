using UnityEngine;

public class ObstacleMover : MonoBehaviour
{
    public float moveSpeed;

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);

        // Removed once past the left edge.
        if (transform.position.x < -13)
        {
            Destroy(gameObject);
        }
    }
}

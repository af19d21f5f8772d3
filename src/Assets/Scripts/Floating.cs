/*
 * Spins the object around its own Y axis and bobs it up and down around where it started.
 */
using UnityEngine;

public class Floating : MonoBehaviour
{
    public float degreesPerSecond = 15.0f;
    public float amplitude = 0.5f;
    public float frequency = 1f;

    Vector3 posOffset = new Vector3();
    Vector3 tempPos = new Vector3();

    void Start()
    {
        posOffset = transform.position;
    }

    void Update()
    {
        transform.Rotate(new Vector3(0f, Time.deltaTime * degreesPerSecond, 0f), Space.Self);

        tempPos = posOffset;
        // The offset is added to the start position each frame, not to the last one, so it never
        // drifts. With frequency 1, a full bob takes 2 seconds.
        tempPos.y += Mathf.Sin(Time.fixedTime * Mathf.PI * frequency) * amplitude;

        transform.position = tempPos;
    }
}
